// Stand-in for the product's installer. It lays out an installation under ROOT: the main folder
// "Electric Shoebox" with app/ holding the built programs, and beside it "Web Server" with the
// app server, and writes the registry values that the parts read (into Mono's registry).
// Every URL points at 127.0.0.1.
// Start: Installer.exe ROOT [name=value ...]   (names: the keys of Defaults below)
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Stubs.Installer
{
	public class Installer
	{
		public const string MainKey = @"SOFTWARE\DravoNor Software\Electric Shoebox";
		public const string ServerKey = @"SOFTWARE\DravoNor Software\Web Server";

		public static Dictionary<string, string> Defaults()
		{
			Dictionary<string, string> settings = new Dictionary<string, string>();
			settings["port"] = "8080";
			settings["activationport"] = "8246";
			settings["updateport"] = "8247";
			settings["dyndnsport"] = "8245";
			settings["webapp"] = "";
			settings["usedynamicdns"] = "True";
			return settings;
		}

		/// <summary>
		/// Lays out the folders and writes the registry; returns the main folder.
		/// </summary>
		public static string Install(string root, Dictionary<string, string> settings)
		{
			string main = Path.Combine(root, "Electric Shoebox") + Path.DirectorySeparatorChar;
			string server = Path.Combine(root, "Web Server");
			Directory.CreateDirectory(Path.Combine(main, "app"));
			Directory.CreateDirectory(Path.Combine(main, "updater"));
			Directory.CreateDirectory(server);
			string port = settings["port"];

			Registry.LocalMachine.DeleteSubKeyTree(MainKey, false);
			Registry.LocalMachine.DeleteSubKeyTree(ServerKey, false);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(MainKey))
			{
				key.SetValue("installationdir", main);
				key.SetValue("activationurl", "http://127.0.0.1:" + settings["activationport"] + "/activate");
				key.SetValue("updateurl", "http://127.0.0.1:" + settings["updateport"]);
				// An older version's activation values, in plain text, when they are given.
				foreach (string name in new string[] { "serialnumber", "activationcode" })
					if (settings.ContainsKey(name))
						key.SetValue(name, settings[name]);
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\StillImage\Registered Applications"))
				key.SetValue("Electric Shoebox", Path.Combine(main, "app") + Path.DirectorySeparatorChar + "EsRuntime.exe -wia");
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServerKey))
			{
				key.SetValue("port", port);
				key.SetValue("rootredirecturl", "http://127.0.0.1:" + port + "/es/");
				key.SetValue("installationdir", server);
			}
			if (settings["webapp"] != "")
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServerKey + @"\webapps\Electric Shoebox"))
				{
					key.SetValue("physicalpath", Path.GetFullPath(settings["webapp"]));
					key.SetValue("virtualpath", "/es");
					key.SetValue("initurl", "http://127.0.0.1:" + port + "/es/init.aspx");
				}
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServerKey + @"\dyndns"))
			{
				string dyndns = "http://127.0.0.1:" + settings["dyndnsport"] + "/dyndns/";
				key.SetValue("username", "testuser");
				key.SetValue("password", "PASSWORD_PLACEHOLDER");
				key.SetValue("hostname", "myhost.example");
				key.SetValue("getipurl", dyndns + "getip");
				key.SetValue("updateurl", dyndns + "update");
				key.SetValue("checkipinterval", "600000");
				key.SetValue("ipdetectionmethod", "remote");
				key.SetValue("usedynamicdns", settings["usedynamicdns"]);
			}
			return main;
		}

		/// <summary>
		/// Copies the built files of the parts (each part's bin/Debug) into the layout.
		/// </summary>
		private static void CopyPrograms(string repository, string main, string server)
		{
			foreach (string part in Directory.GetDirectories(repository, "0*"))
			{
				string built = Path.Combine(part, "bin/Debug");
				if (!Directory.Exists(built))
					continue;
				string target = Path.GetFileName(part).StartsWith("002_") ? server : Path.Combine(main, "app");
				foreach (string file in Directory.GetFiles(built))
					File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
			}
		}

		public static void Main(string[] args)
		{
			Dictionary<string, string> settings = Defaults();
			for (int i = 1; i < args.Length; i++)
			{
				int eq = args[i].IndexOf('=');
				settings[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
			}
			string main = Install(Path.GetFullPath(args[0]), settings);
			string repository = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			CopyPrograms(repository, main, Path.Combine(Path.GetFullPath(args[0]), "Web Server"));
			Console.WriteLine("Installed into " + main);
		}
	}
}
