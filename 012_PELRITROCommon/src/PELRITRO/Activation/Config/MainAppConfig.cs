namespace PELRITRO.Activation.Config
{
	public class MainAppConfig
	{
		/// <summary>
		/// The installation directory's updater folder, where downloaded updates are unpacked.
		/// </summary>
		public static string UpdaterFolderBase
		{
			get { return ActivatorConfig.GetInstallationDirectory() + "updater"; }
		}

		/// <summary>
		/// The version of the running program; all the parts are built with the product's version.
		/// </summary>
		public static string AppVersion
		{
			get { return typeof(MainAppConfig).Assembly.GetName().Version.ToString(); }
		}

		/// <summary>
		/// The app server's service name, as ProjectInstaller installs it.
		/// </summary>
		public static string WebServerServiceName
		{
			get { return "DravoNor App Server"; }
		}
	}
}
