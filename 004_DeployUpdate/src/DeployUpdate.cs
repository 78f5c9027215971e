/*
 * Runs the update dialog only when this is the sole running copy and three named mutexes can be
 * owned in turn: download wizard, main application, then activation wizard. If any mutex is held
 * elsewhere past the timeout, a message explains why and startup stops. Exception handlers write
 * to the trace once it is initialized, and a terminating exception also launches a bug reporter.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using PELRITRO.Updater;
using PELRITRO.Activation.Util;
using PELRITRO.Activation.SingleInstance;
using PELRITRO.Activation.Config;

namespace DeployUpdate
{
	public class DeployUpdate
	{
		/// <summary>
		/// Milliseconds each mutex wait may last, so each check gives up after 10 seconds.
		/// </summary>
		const int TIME_TO_WAIT_FOR_MUTEX = 10000;
		/// <summary>
		/// Set only after the trace is initialized, so neither handler writes to it earlier.
		/// </summary>
		static bool isWriteTrace = false;

		[STAThread]
		private static void Main() 
		{
		  // Handlers are attached first so that exceptions raised during startup also reach them.
		  SubscribeToUnhandledExceptions();
	      Application.EnableVisualStyles();
		  DoStartup();
		}

		private static void DoStartup()
		{
			using (SingleProgramInstance instance = new SingleProgramInstance("ElectricShoeboxDeployUpdate"))
			{
				if (instance.IsSingleInstance)
				{
					bool isNewMutex;
					Mutex mutex = new Mutex(true, "ElectricShoeboxDowloadUpdate", out isNewMutex);
					// A new mutex is already owned because initiallyOwned is true; an existing one
					// must be acquired through WaitOne within the timeout.
					if (!isNewMutex && !mutex.WaitOne(TIME_TO_WAIT_FOR_MUTEX, false))
					{
						MessageBox.Show("The update download wizard is still running or did not close on time." +
							"Please run\n" + MainAppConfig.UpdaterFolderBase + "\\" + MainAppConfig.AppVersion + "\\DeployUpdate.exe manually.");
						return;
					}
					// Each mutex has its own variable and is kept alive until the dialog closes, so
					// its named lock is held while the update runs.
					Mutex mainMutex = new Mutex(true, "ElectricShoebox", out isNewMutex);
					if (!isNewMutex && !mainMutex.WaitOne(TIME_TO_WAIT_FOR_MUTEX, false))
					{
						MessageBox.Show("An update must be started from within Electric Shoebox.\n " +
							"Please click on 'Tools->Check for Updates'");
						return;
					}
					Mutex activateMutex = new Mutex(true, "ElectricShoeboxActivate", out isNewMutex);
					if (!isNewMutex && !activateMutex.WaitOne(TIME_TO_WAIT_FOR_MUTEX, false))
					{
						MessageBox.Show("You cannot update while the Electric Shoebox Activation Wizard is running.\n " +
							"Please close the Activation Wizard and try again.");
						return;
					}
					AppManager.InitializeTrace();
					isWriteTrace = true;
					Application.Run(new DeployUpdateDialog());
					GC.KeepAlive(mutex); GC.KeepAlive(mainMutex); GC.KeepAlive(activateMutex);
				}
				else
				{
					// Instead of opening a second dialog, the other running copy is raised.
					instance.RaiseOtherProcess();
				}
			}
		}

		static void SubscribeToUnhandledExceptions()
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
		}

		static void UnhandledExceptionHandler(Object sender, UnhandledExceptionEventArgs args)
		{
			Exception e = (Exception) args.ExceptionObject;
			if (isWriteTrace)
			{
				Trace.WriteLine(e);
				Trace.Flush();
			}
			// Only a terminating exception shows a message and starts the bug reporter; otherwise
			// it is just traced.
			if (args.IsTerminating)
			{
				MessageBox.Show("An unrecoverable error has occurred. Please report this problem to Northwind Labs.");
				ProcessStartInfo info = new ProcessStartInfo(ActivatorConfig.GetInstallationDirectory() + "app\\BugReporter.exe");
				info.UseShellExecute = true;
				Process.Start(info);
			}
		}

		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// UI-thread exceptions are only traced, never shown to the user.
			if (isWriteTrace)
			{
				Trace.WriteLine(e.Exception);
				Trace.Flush();
			}
		}

	}
}
