/*
 * Runs the Uninstaller's UninstallerRunner against an installation configured with port 8123 and a
 * web app path. NATUPNP_ROUTER_FILE names a temp file whose lines stand for the router's port
 * mappings. The web server's binaries are copied into the installation's "Web Server" folder, and
 * MONO_PATH points there. The tests check that the updater folder is removed and that the registry
 * flags are set back to "True". Only this machine's mapping for port 8123 is deleted. The server
 * is started (and so writes server.log) only when no other web app is registered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using PELRITRO.Util.Network;
using Xunit;

namespace Tests
{
	public class UninstallerTests : IDisposable
	{
		const string Program = "PELRITRO.ElectricShoebox.Uninstaller.UninstallerRunner, Uninstaller";
		/// <summary>
		/// GetTempFileName creates the empty file, which the tests then overwrite with mappings.
		/// </summary>
		readonly string router = Path.GetTempFileName();
		readonly Installation installation;
		readonly string webServer;

		public UninstallerTests()
		{
			Environment.SetEnvironmentVariable("NATUPNP_ROUTER_FILE", router);
			// Only used as a setting value; the folder itself is not created here.
			string app = Path.Combine(Path.GetTempPath(), "pelritro-es-" + Guid.NewGuid().ToString("N"));
			installation = new Installation(new Dictionary<string, string> { { "port", "8123" }, { "webapp", app } });
			webServer = Path.Combine(installation.Root, "Web Server");
			// Copied from the test output folder so the uninstaller can start the server from
			// inside the installation.
			foreach (string file in new[] { "ctappserver.exe", "PELRITROCommon.dll", "PELRITRODynDNS.exe", "Interop.NATUPNPLib.dll" })
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(webServer, file));
			// Mono takes the folder of a path with backslashes for the program's own, so the
			// server's libraries are named to it.
			Environment.SetEnvironmentVariable("MONO_PATH", webServer);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("NATUPNP_ROUTER_FILE", null);
			Environment.SetEnvironmentVariable("MONO_PATH", null);
			// The installation is disposed before the router file is deleted.
			installation.Dispose();
			File.Delete(router);
		}

		static string Flag(string name)
		{
			// Opened read-only; a missing value reads as null.
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Stubs.Installer.Installer.MainKey))
				return key.GetValue(name) as string;
		}

		[Fact]
		public void RemovesServerUpdaterFolderFlagsAndPortMapping()
		{
			// The first line maps port 8123 to this machine's address and must be removed; the
			// second maps port 25 to another address and must stay.
			File.WriteAllLines(router, new[] { "8123 TCP 8123 " + IPUtil.GetLocalIPAddress() + " True DravoNor App Server", "25 TCP 25 10.0.0.9 True mail" });
			Installation.RunMain(Program);
			Assert.False(Directory.Exists(Path.Combine(installation.Main, "updater")));
			Assert.Equal("True", Flag("displaysearchdiskdialog"));
			Assert.Equal("True", Flag("showquickstartatstartup"));
			Assert.Equal(new[] { "25 TCP 25 10.0.0.9 True mail" }, File.ReadAllLines(router));
			// The server's /uninstall ran: its start opened its log.
			Assert.True(File.Exists(Path.Combine(webServer, "server.log")));
		}

		[Fact]
		public void KeepsTheServerForOtherWebAppsAndOtherClientsMappings()
		{
			// A second web app registered under the server key makes the uninstaller keep the
			// server, so it is not started and writes no server.log.
			Registry.LocalMachine.CreateSubKey(Stubs.Installer.Installer.ServerKey + @"\webapps\Other").Close();
			// Port 8123 mapped to another machine's address is not this installation's and must be
			// kept.
			File.WriteAllLines(router, new[] { "8123 TCP 8123 10.0.0.9 True another machine" });
			Installation.RunMain(Program);
			Assert.False(File.Exists(Path.Combine(webServer, "server.log")));
			Assert.False(Directory.Exists(Path.Combine(installation.Main, "updater")));
			Assert.Equal(new[] { "8123 TCP 8123 10.0.0.9 True another machine" }, File.ReadAllLines(router));
		}
	}
}
