/*
 * Runs an update wizard as a single-instance Windows Forms program. Main hooks both
 * unhandled-exception handlers, then DoStartup leaves early unless this is the only copy. It also
 * refuses to start while another process holds the named mutex of the main application or of the
 * activation wizard. Tracing starts only after those checks pass, and isWriteTrace tells both
 * handlers whether trace output may be written.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using System.Threading;

using PELRITRO.Activation;
using PELRITRO.Activation.SingleInstance;
using PELRITRO.Activation.Config;
using PELRITRO.Activation.Encryption;
using PELRITRO.Activation.Util;
using PELRITRO.Updater;

namespace DownloadUpdate
{
	public class DownloadUpdate
	{
		/// <summary>
		/// Stays false until AppManager.InitializeTrace has run, so exceptions raised before that
		/// point are not traced.
		/// </summary>
		static bool isWriteTrace = false;
		/// <summary>
		/// Milliseconds each mutex check may block, so each check waits up to 10 seconds.
		/// </summary>
		private const int TIME_TO_WAIT_FOR_MUTEX = 10000;

		[STAThread]
		static void Main()
		{
			// Subscribed before anything else so that failures during startup still reach the
			// handlers.
			SubscribeToUnhandledExceptions();

			Application.EnableVisualStyles();

			DoStartup();
		}

		static void DoStartup()
		{
			using ( SingleProgramInstance spi = new SingleProgramInstance("ElectricShoeboxDowloadUpdate") )
			{
				if ( spi.IsSingleInstance)
				{
					bool mutexCreated = false;

					// check if the updater is running, we dont want to let the user update hile Shoebox is running
					Mutex mutex = new Mutex(true, "ElectricShoebox", out mutexCreated);
					// If the mutex already existed, the constructor gave no ownership; WaitOne
					// then waits for the other holder to release it, and a timeout means that
					// program is still running.
					if ( !mutexCreated && !mutex.WaitOne(TIME_TO_WAIT_FOR_MUTEX, false) )
					{
						MessageBox.Show("You cannot update Electric Shoebox while it is running.\n" +
							"Please exit Electric Shoebox and restart the Electric Shoebox Update Wizard.");
						return;
					}
		
					// check if the Activator is running, we dont want to let the user update hile Activator is running
					Mutex activateMutex = new Mutex(true, "ElectricShoeboxActivate", out mutexCreated);
					if ( !mutexCreated && !activateMutex.WaitOne(TIME_TO_WAIT_FOR_MUTEX, false) )
					{
						MessageBox.Show("You cannot update Electric Shoebox while the Electric Shoebox Activation Wizard is running.\n" +
							"Please exit Electric Shoebox Activation Wizard and restart the Electric Shoebox Update Wizard.");
						return;
					}

					AppManager.InitializeTrace();
					isWriteTrace = true;

					Application.Run(new DownloadUpdateDialog());
					// Both mutexes stay referenced, and their locks held, until the wizard closes.
					GC.KeepAlive(mutex); GC.KeepAlive(activateMutex);
				}
				else
				{
					// A second copy brings the existing one forward instead of opening another
					// wizard.
					spi.RaiseOtherProcess( );
				}
			}
		}

		private static void SubscribeToUnhandledExceptions()
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
		}

		private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			Exception ex = (Exception) args.ExceptionObject;
			if ( isWriteTrace )
			{
				Trace.WriteLine(ex);
				Trace.Flush();
			}

			// Only a terminating exception shows the message and starts the bug reporter;
			// otherwise the handler just traces.
			if ( args.IsTerminating )
			{
				MessageBox.Show("An unrecoverable error has occurred. Please report this problem to Fabrikam Labs.");
				ProcessStartInfo info = new ProcessStartInfo( ActivatorConfig.GetInstallationDirectory() + @"app\BugReporter.exe" );
				info.UseShellExecute = true;
				Process.Start(info);
			}
		}

		/// <summary>
		/// UI-thread exceptions are only traced, with no message shown.
		/// </summary>
		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			if ( isWriteTrace )
			{
				Trace.WriteLine(e.Exception);
				Trace.Flush();
			}
		}

	}

}
