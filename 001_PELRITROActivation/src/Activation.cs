using System;
using System.Diagnostics;
using System.Windows.Forms;
using PELRITRO.Util;
using PELRITRO.Activation.SingleInstance;
using PELRITRO.Activation.Util;

namespace PELRITRO.Activation
{
	/// <summary>
	/// This is the class that contains the Main entry point. This is the entry point for the process and this
	/// application will initialize the graphical user interface components shares among all of the different
	/// services that Electric Shoebox can provide. Graphical program execution begins and ends here.
	/// </summary>
	public class Activation
	{
		private static bool isWriteTrace = false;

		/// <summary>
		/// The entry point for the process.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Handlers are attached before anything else so that failures during startup are still
			// reported.
			SubscribeToUnhandledExceptions();
			Application.EnableVisualStyles();
			DoStartup();
		}
		static private void DoStartup()
		{
			// Create the single program instance now. This will keep other instances of this program from
			// running and lets a second start of the same program raise the running instance.
			using (SingleProgramInstance spi = new SingleProgramInstance("ElectricShoeboxActivate"))
			{
				if (spi.IsSingleInstance)
				{
					// If there exists an instance of Electric Shoebox do not show the activation window
					using (SingleProgramInstance spi2 = new SingleProgramInstance("ElectricShoebox"))
					{
						// Holding the "ElectricShoebox" instance name for the whole wizard run
						// also keeps the main program from starting while activation is in
						// progress.
						if (spi2.IsSingleInstance)
						{
							AppManager.InitializeTrace();
							// Tracing is switched on only after InitializeTrace, so errors raised
							// before this point are never written, even by the handlers.
							isWriteTrace = true;
							Application.Run(new ActivationDialog(ActivationDialog.ActivationStartPage.Start, true));
						}
						else
							MessageBox.Show("You cannot activate Electric Shoebox while it is running. Please exit\nElectric Shoebox and restart the Electric Shoebox Activation Wizard.");
					}
				}
				else
					spi.RaiseOtherProcess();
			}
		}
		static private void SubscribeToUnhandledExceptions()
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
		}

		private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			// The cast assumes the thrown object is an Exception.
			Exception e = (Exception)args.ExceptionObject;
			if (isWriteTrace)
			{
				Trace.WriteLine(e);
				Trace.Flush();
			}
			if (args.IsTerminating)
			{
				// Create a process to start the application bug reporter
				MessageBox.Show("An unrecoverable error has occurred. Please report this problem to Northwind Traders.");
				// BugReporter.exe is resolved under the installation directory, so the reporter
				// starts even though this process is about to end; the message box above blocks
				// until the user dismisses it.
				ProcessStartInfo startInfo = new ProcessStartInfo(PELRITRO.Activation.Config.ActivatorConfig.GetInstallationDirectory() + @"app\BugReporter.exe");
				startInfo.UseShellExecute = true;
				Process.Start(startInfo);
			}
		}
		/// <summary>
		/// Exceptions on the UI thread arrive here rather than in UnhandledExceptionHandler; they
		/// are only traced, so the wizard keeps running.
		/// </summary>
		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			if (isWriteTrace)
			{
				Trace.WriteLine(e.Exception);
				Trace.Flush();
			}
		}

	}
}
