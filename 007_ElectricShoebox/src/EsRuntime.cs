/*
 * Starts the application by showing a splash, hooking process-wide and UI-thread exception
 * handlers, then running the main window only if no other instance holds the single-instance lock.
 * A second launch instead brings the running instance forward and exits. The handlers write to
 * trace only after tracing is initialized.
 */
using System;
using System.Windows.Forms;
using PELRITRO.Util.Forms;
using PELRITRO.Activation.SingleInstance;
using PELRITRO.Activation.Util;
using PELRITRO.PhotoManager;

namespace ElectricShoebox
{
	public class EsRuntime
	{
		/// <summary>
		/// Windows Forms requires a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			Splasher.Show();

			// Handlers are attached before startup so failures during startup are also caught.
			SubscribeToUnhandledExceptions();

			DoStartup(args);
		}

		/// <summary>
		/// Becomes true only after tracing is initialized, so exceptions raised earlier are not
		/// traced.
		/// </summary>
		private static bool isWriteTrace = false;

		private static void SubscribeToUnhandledExceptions()
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;

			currentDomain.UnhandledException += UnhandledExceptionHandler;
			Application.ThreadException += Application_ThreadException;
		}

		private static void DoStartup(string[] args)
		{
			bool isWiaScan = false;

			foreach (string arg in args)
			{
				// Matching trims and lowercases, so " -WIA" also turns on scan mode.
				if (arg.Trim().ToLower() == @"-wia")
				{
					isWiaScan = true;
				}
			}

			using (SingleProgramInstance singleProgramInstance = new SingleProgramInstance("ElectricShoebox"))
			{
				if (singleProgramInstance.IsSingleInstance)
				{
					AppManager.InitializeTrace();
					isWriteTrace = true;

					Application.Run(new MainUIContainer(isWiaScan));
				}
				else
				{
					singleProgramInstance.RaiseOtherProcess();
					return;
				}
			}
		}

		private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			Exception e = (Exception)args.ExceptionObject;
			
			if (isWriteTrace == true)
			{
				System.Diagnostics.Trace.WriteLine(e);
				System.Diagnostics.Trace.Flush();
			}
			
			// A terminating exception shows a message, then launches a reporter executable from
			// the installation directory.
			if (args.IsTerminating == true)
			{				
				MessageBox.Show(@"An unrecoverable error has occurred. Please report this problem to Fernwick Labs.");
				System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo(PELRITRO.Activation.Config.ActivatorConfig.GetInstallationDirectory() + @"app\BugReporter.exe");
				procInfo.UseShellExecute = true;
				System.Diagnostics.Process.Start(procInfo);
			}
		}

		/// <summary>
		/// UI-thread exceptions are only traced here.
		/// </summary>
		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			if (isWriteTrace == true)
			{
				System.Diagnostics.Trace.WriteLine(e.Exception);
				System.Diagnostics.Trace.Flush();
			}
		}
	}
}
