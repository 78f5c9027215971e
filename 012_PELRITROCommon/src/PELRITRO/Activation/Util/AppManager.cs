using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.IO;
using System.Reflection;
using PELRITRO.Activation.Config;
using PELRITRO.Util.IO;
using PELRITRO.Util.Trace;

namespace PELRITRO.Activation.Util
{
	public class AppManager
	{
		/// <summary>
		/// Sends the Trace to a log named after the program in the installation directory, as the
		/// app server does with server.log.
		/// </summary>
		public static void InitializeTrace()
		{
			Assembly program = Assembly.GetEntryAssembly();
			string name = program != null ? program.GetName().Name : Path.GetFileNameWithoutExtension(System.AppDomain.CurrentDomain.FriendlyName);
			FileStreamWithBackup logStream = new FileStreamWithBackup(
				ActivatorConfig.GetInstallationDirectory() + name + ".log",
				1 * 256 * 1024,
				1,
				FileMode.Append,
				FileShare.Read | FileShare.Write);
			logStream.CanSplitData = false;
			Trace.AutoFlush = true;
			Trace.Listeners.Add(new TextWriterTraceListenerWithTime(logStream));
		}

		/// <summary>
		/// Stops the app server's service when it runs and waits until it has stopped. A service
		/// that can't be found or queried has nothing to stop.
		/// </summary>
		public static void StopServer()
		{
			try
			{
				using (ServiceController controller = new ServiceController(MainAppConfig.WebServerServiceName))
				{
					if (controller.Status == ServiceControllerStatus.Running && controller.CanStop)
					{
						controller.Stop();
						controller.WaitForStatus(ServiceControllerStatus.Stopped);
					}
				}
			}
			catch (InvalidOperationException e)
			{
				Trace.WriteLine(e.Message);
			}
			catch (NotImplementedException e)
			{
				Trace.WriteLine(e.Message);
			}
		}
	}
}
