/*
 * Checks that running InstallerUpdater's Main encrypts the serialnumber and activationcode
 * registry values in place and stores the encrypted values in the activation table of the SQLite
 * database under Main. Running it again leaves the registry and the database unchanged. Registry
 * reads the named values under MainKey, and Database reads every name/value row. A separate test
 * calls Updater.ConvertToEncryptedRegistry and DbUpdater.UpdateAllDb directly on an installation
 * that has neither value.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using PELRITRO.Activation.Encryption;
using PELRITRO.Updater;
using Xunit;

namespace Tests
{
	public class InstallerUpdaterTests
	{
		/// <summary>
		/// Assembly-qualified type name in the form Installation.RunMain expects.
		/// </summary>
		const string Program = "InstallerUpdater.Updater, InstallerUpdater";

		static Dictionary<string, string> Registry(params string[] names)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			// Opened read-only; a missing value comes back as null through the "as string" cast.
			using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Stubs.Installer.Installer.MainKey))
				foreach (string name in names)
					values[name] = key.GetValue(name) as string;
			return values;
		}

		static Dictionary<string, string> Database(string main)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			// The database path is Main followed directly by DbUpdater.ACTIVATION_DB, with no
			// separator added.
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + main + DbUpdater.ACTIVATION_DB))
			{
				connection.Open();
				// A later row with the same name overwrites an earlier one in the dictionary.
				using (SqliteDataReader reader = new SqliteCommand("SELECT name, value FROM activation", connection).ExecuteReader())
					while (reader.Read())
						values[reader.GetString(0)] = reader.GetString(1);
			}
			return values;
		}

		[Fact]
		public void MainEncryptsTheRegistryAndUpdatesTheDatabaseOnce()
		{
			using (Installation installation = new Installation())
			{
				// Opened writable (true) so plaintext values can be seeded before the update runs.
				using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Stubs.Installer.Installer.MainKey, true))
				{
					key.SetValue("serialnumber", "1234-5678");
					key.SetValue("activationcode", "ABCD");
				}
				Assert.False(Updater.IsRegistryEncrypted());

				Installation.RunMain(Program);

				Dictionary<string, string> registry = Registry("serialnumber", "activationcode");
				Assert.True(Updater.IsRegistryEncrypted());
				Assert.NotEqual("1234-5678", registry["serialnumber"]);
				Assert.Equal("1234-5678", Encryption.Decrypt(registry["serialnumber"]));
				Assert.Equal("ABCD", Encryption.Decrypt(registry["activationcode"]));
				// The database must hold the encrypted registry values, not the plaintext.
				Assert.Equal(registry, Database(installation.Main));

				// A second run must leave everything as it is, so values that are already
				// encrypted are not encrypted again.
				Installation.RunMain(Program);
				Assert.Equal(registry, Registry("serialnumber", "activationcode"));
				Assert.Equal(registry, Database(installation.Main));
			}
		}

		[Fact]
		public void OnlyThePresentValuesAreEncryptedAndStored()
		{
			using (Installation installation = new Installation())
			{
				// With nothing seeded, the registry is still marked encrypted, yet no serialnumber
				// value is created and no row is written.
				Updater.ConvertToEncryptedRegistry();
				DbUpdater.UpdateAllDb();
				Assert.True(Updater.IsRegistryEncrypted());
				Assert.Null(Registry("serialnumber")["serialnumber"]);
				Assert.Empty(Database(installation.Main));
			}
		}
	}
}
