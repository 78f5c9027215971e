using System;
using System.Diagnostics;
using System.Windows.Forms;
using PELRITRO.Activation.Config;
using PELRITRO.Activation.Util;
using PELRITRO.Updater;

namespace InstallerUpdater
{
  /// <summary>
  ///   Wrapper class to the PELRITRO.Updater to handle un-handled exceptions and log files.
  ///   Fix for Mantis 1652: Add updating of activation database
  /// </summary>
  class Updater
  {
    #region Private Members

    private static bool isWriteTrace = true;

    #endregion Private Members

    #region Main

    [STAThread]
    static void Main(string[] args)
    {
      // Registered before anything else so that failures in tracing, server stop or upgrade all
      // reach the handler.
      AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
      AppManager.InitializeTrace();

      // The server is stopped first so the databases are not in use while they are upgraded.
      AppManager.StopServer();

      //Make sure that the registry values are encrypted before accessing
      //by PELRITRO.Updater
      if (!PELRITRO.Updater.Updater.IsRegistryEncrypted())
      {
        // Runs before any database upgrade so that DbUpdater only ever sees encrypted registry
        // values.
        PELRITRO.Updater.Updater.ConvertToEncryptedRegistry();
      }

      DbUpdater.UpdateAllDb();
    }

    #endregion Main

    #region Methods

    /// <summary>
    ///   Exceptions logged and sent to trace
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
    {
      MessageBox.Show("An error occurred while updating a previous installation. The application might not be in a usable state.\n\n" +
                      "Please re-install the previous version or report this problem to our support staff by running the bug reporter: \n" +
                      "Start->Program Files->Bluefield Apps->Report a Bug");

      // ExceptionObject is typed as object; a non-Exception throw would make this cast fail inside
      // the handler itself.
      Exception e = (Exception) args.ExceptionObject;
      if (isWriteTrace == true)
      {
        Trace.WriteLine(e);
        Trace.Flush();
      }
      Debug.Assert(false, "Caught unhandled exception. Check the log file for more details.");

      // The bug reporter is launched only when the runtime is about to terminate the process.
      if (args.IsTerminating)
      {
        MessageBox.Show("An unrecoverable error has occurred. Please report this problem to Bluefield Apps.");
        // Assumes the installation directory ends with a path separator.
        ProcessStartInfo info = new ProcessStartInfo(ActivatorConfig.GetInstallationDirectory() + "app\\BugReporter.exe");
        info.UseShellExecute = true;
        Process.Start(info);
      }
    }

    #endregion Methods
  }
}
