using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;

using PELRITRO.Activation.Config;
using PELRITRO.Util.Network;
using PELRITRO.Util.Network.Upnp;

//for port mapping
using NATUPNPLib;

namespace PELRITRO.ElectricShoebox.Uninstaller
{
	public class UninstallerRunner
	{
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				// Starts true so that a missing webapps key, or one with no subkeys, counts as
				// this being the only application on the server.
				bool isESappUninstall = true;
				RegistryKey appsKey = null;

				try
				{
					appsKey = Registry.LocalMachine;
					appsKey = appsKey.OpenSubKey("SOFTWARE\\DravoNor Software\\Web Server\\webapps");

					if (appsKey != null)
					{
						string[] subkeyNames = appsKey.GetSubKeyNames();
						foreach (string keyName in subkeyNames)
						{
							// Any registered web application with another name (compared without case,
							// as the registry compares key names) means the server is still in use,
							// so it and its service are left in place.
							if (string.Compare(keyName, "Electric Shoebox", true) != 0)
							{
								isESappUninstall = false;
								break;
							}
						}
					}
				
					if (isESappUninstall)
					{
						//Stop Service
						try
						{
							// The service is stopped before the server's uninstaller runs; a
							// failure here is ignored so the uninstall is still attempted.
							StopService();							
						}
						catch{}

						//ES app uninstall
						ProcessStartInfo procStartInfo = new ProcessStartInfo();
						// The server lives in a sibling folder of the installation directory,
						// reached through the parent directory.
						procStartInfo.FileName = ActivatorConfig.GetInstallationDirectory() + "..\\Web Server\\ctappserver.exe";
						procStartInfo.Arguments = "/uninstall";
						procStartInfo.UseShellExecute = false;
						procStartInfo.CreateNoWindow = true;
						procStartInfo.RedirectStandardOutput = true;
                        procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						Process proc = new Process();
						proc.StartInfo = procStartInfo;
						proc.Start();
						// Reads the redirected output to its end, so a full pipe cannot stall the
						// server uninstaller, then blocks until it exits, so the cleanup steps
						// below run after it.
						proc.StandardOutput.ReadToEnd();
						proc.WaitForExit();
					}
				}
				catch (Exception)
				{
					//error while uninstalling webserver
				}
				finally
				{
					// The key is closed in every case, including when the server uninstall throws.
					if(appsKey != null)
					{
						appsKey.Close();
					}
				}

				//Clean up
				DeleteDirectory();

				//unregister for the device connected event
				//check on winNT.. 2003,2000,XP
				if(Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 5)
				{
					try
					{
						ActivatorConfig.UnRegisterForDeviceConnectedEvent();
					}
					catch(Exception)
					{
					}
				}

				//remove registry entries
				try
				{
					// Passing true makes both dialogs show again on a later install.
					PELRITRO.UIControls.PhotoAcquisition.SearchDiskDialog.SetDisplayDialog(true);
					PELRITRO.UIControls.Help.QuickStartDialog.SetShowQuickStartAtStartup(true);
				}
				catch{}

				//remove port-mapping (if any)
				RemovePortMapping();
			}
			catch (Exception)
			{
			}
		}

		private static void DeleteDirectory()
		{
			try
			{
				Directory.Delete(ActivatorConfig.GetInstallationDirectory() + @"\updater", true);
			}
			catch (Exception)
			{}
		}

		private static void StopService()
		{
			System.ServiceProcess.ServiceController controller = new System.ServiceProcess.ServiceController(MainAppConfig.WebServerServiceName);
			if(controller.Status == System.ServiceProcess.ServiceControllerStatus.Running && controller.CanStop)
			{
				controller.Stop();
				try
				{
					// Waits at most 30 seconds; on timeout the service may still be running and
					// the uninstall goes ahead anyway.
					System.TimeSpan timeoutValue = new System.TimeSpan(0, 0, 30);
					controller.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, timeoutValue);
				}
				catch(System.ServiceProcess.TimeoutException)
				{
				}
			}
		}

		
		/// <summary>
		/// remove port-mapping of es-server
		/// </summary>
		private static void RemovePortMapping()
		{               
			//get existing mapping
			PortMappingCollection staticPortMapCollection = MappingUpdater.GetStaticPortCollection(null, null, null);    
			string localIP = IPUtil.GetLocalIPAddress();

			MappingUpdater.RemovePortMapping(staticPortMapCollection, localIP, ActivatorConfig.GetServerPort());
		}
    
	}
}
