using Microsoft.Win32;
using Mono.Data.Sqlite;
using PELRITRO.Activation.Config;

namespace PELRITRO.Updater
{
	/// <summary>
	/// Brings the activation database (a SQLite file in the installation directory) up to date
	/// with the registry's activation values, as they stand there (encrypted).
	/// </summary>
	public class DbUpdater
	{
		public const string ACTIVATION_DB = "activation.db";

		public static void UpdateAllDb()
		{
			string path = ActivatorConfig.GetInstallationDirectory() + ACTIVATION_DB;
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + path))
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ActivatorConfig.ROOT_REGISTRY_KEY))
			{
				connection.Open();
				using (SqliteCommand create = new SqliteCommand("CREATE TABLE IF NOT EXISTS activation (name TEXT PRIMARY KEY, value TEXT)", connection))
					create.ExecuteNonQuery();
				foreach (string name in Updater.ActivationValues)
				{
					object value = key.GetValue(name);
					if (value == null)
						continue;
					using (SqliteCommand insert = new SqliteCommand("INSERT OR REPLACE INTO activation (name, value) VALUES (@name, @value)", connection))
					{
						insert.Parameters.AddWithValue("@name", name);
						insert.Parameters.AddWithValue("@value", value.ToString());
						insert.ExecuteNonQuery();
					}
				}
			}
		}
	}
}
