using Microsoft.Win32;
using PELRITRO.Activation.Config;

namespace PELRITRO.Updater
{
	/// <summary>
	/// Older versions kept the activation values under the main key in plain text; these are
	/// encrypted once, and a marker value under the main key says so.
	/// </summary>
	public class Updater
	{
		public static readonly string[] ActivationValues = { "serialnumber", "activationcode" };
		public const string ENCRYPTED_MARKER = "registryencrypted";

		public static bool IsRegistryEncrypted()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ActivatorConfig.ROOT_REGISTRY_KEY))
				return key != null && "True" == (key.GetValue(ENCRYPTED_MARKER) as string);
		}

		public static void ConvertToEncryptedRegistry()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ActivatorConfig.ROOT_REGISTRY_KEY))
			{
				foreach (string name in ActivationValues)
				{
					string value = key.GetValue(name) as string;
					if (value != null)
						key.SetValue(name, PELRITRO.Activation.Encryption.Encryption.Encrypt(value));
				}
				key.SetValue(ENCRYPTED_MARKER, "True");
			}
		}
	}
}
