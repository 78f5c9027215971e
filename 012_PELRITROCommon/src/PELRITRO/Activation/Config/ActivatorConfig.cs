using System;
using System.IO;
using Microsoft.Win32;

namespace PELRITRO.Activation.Config
{
	/// <summary>
	/// The installation's settings, as the installer writes them under HKLM.
	/// </summary>
	public class ActivatorConfig
	{
		/// <summary>
		/// The main key, WebServerService's ESB_ROOT_REGISTRY_KEY.
		/// </summary>
		public const string ROOT_REGISTRY_KEY = @"SOFTWARE\DravoNor Software\Electric Shoebox";
		/// <summary>
		/// The app server's key, WebServerService's ROOT_REGISTRY_KEY.
		/// </summary>
		public const string SERVER_REGISTRY_KEY = @"SOFTWARE\DravoNor Software\Web Server";
		private const string STILL_IMAGE_APPLICATIONS_KEY = @"SYSTEM\CurrentControlSet\Control\StillImage\Registered Applications";
		private const string STILL_IMAGE_APPLICATION_NAME = "Electric Shoebox";

		/// <summary>
		/// The installation directory, ending with a separator.
		/// </summary>
		public static string GetInstallationDirectory()
		{
			string dir = GetValue(ROOT_REGISTRY_KEY, "installationdir").ToString();
			if (!dir.EndsWith("\\") && !dir.EndsWith("/"))
				dir += Path.DirectorySeparatorChar;
			return dir;
		}

		public static int GetServerPort()
		{
			return int.Parse(GetValue(SERVER_REGISTRY_KEY, "port").ToString());
		}

		/// <summary>
		/// Removes the registration through which a connected camera starts the program with -wia.
		/// </summary>
		public static void UnRegisterForDeviceConnectedEvent()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(STILL_IMAGE_APPLICATIONS_KEY, true))
			{
				if (key != null)
					key.DeleteValue(STILL_IMAGE_APPLICATION_NAME, false);
			}
		}

		/// <summary>
		/// A value under HKLM; throws when the key or the value is missing.
		/// </summary>
		public static object GetValue(string keyName, string valueName)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
			{
				object value = key.GetValue(valueName);
				if (value == null)
					throw new InvalidOperationException("Missing registry value " + keyName + "\\" + valueName);
				return value;
			}
		}

		public static void SetValue(string valueName, object value)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ROOT_REGISTRY_KEY))
				key.SetValue(valueName, value);
		}
	}
}
