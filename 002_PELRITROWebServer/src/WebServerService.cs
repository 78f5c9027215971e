/*
 * Runs the web app host as a Windows service, or directly from the console with /console, and with
 * /install or /uninstall registers or removes the service through a transacted installer built
 * around ProjectInstaller. Startup reads settings from the local machine registry. It starts one
 * Server per subkey under webapps, all on the same port, then starts mapping updates and calls
 * each app's init URL. If no standalone client is present and the settings allow it, it also
 * starts an embedded dynamic DNS client. Trace output goes to server.log in the installation
 * directory, and that listener is set up before any mode runs.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

using PELRITRO.Util.IO;
using PELRITRO.Util.Trace;
using PELRITRO.DynDNS;
using PELRITRO.Util.Network.Upnp;

namespace PELRITRO.WebServer {
	/// <summary>
	/// DravoNor App Server service.
	/// </summary>
	public partial class WebServerService : ServiceBase {
		/// <summary>
		/// Root key under HKLM holding port, rootredirecturl, installationdir and the webapps and
		/// dyndns subkeys.
		/// </summary>
		private const string ROOT_REGISTRY_KEY = @"SOFTWARE\DravoNor Software\Web Server";
		private const string ESB_ROOT_REGISTRY_KEY = @"SOFTWARE\DravoNor Software\Electric Shoebox";
		/// <summary>
		/// Joined to ROOT_REGISTRY_KEY to give the base key handed to the dynamic DNS client; the
		/// literal path in GetWebServerDynamicDnsRegistryEntry must stay equal to that join. The
		/// constants that follow name values read from this subkey.
		/// </summary>
		private const string DYNAMIC_DNS_KEY = "dyndns";
		private const string USERNAME = "username";
		private const string PASSWORD = "password";
		private const string HOSTNAME = "hostname";
		private const string GETIP_URL = "getipurl";
		private const string UPDATE_URL = "updateurl";
		private const string CHECKIP_INTERVAL = "checkipinterval";
		private const string IP_DETECTION_METHOD="ipdetectionmethod";

		/// <summary>
		/// Set only when Initialize starts the embedded client, and null otherwise, which OnStop
		/// checks.
		/// </summary>
		private PELRITRO.DynDNS.EmbeddableService dynDnsService;

		/// <summary>
		/// Holds each Server that was constructed and started without throwing.
		/// </summary>
		private ArrayList servers = new ArrayList();
		/// <summary>
		/// An app's URL is added before its Server is built, so the URL is kept even if that server
		/// then fails to start.
		/// </summary>
		private ArrayList initUrls = new ArrayList();
		private int port;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WebServerService() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The main entry point for the process
		/// </summary>
		static void Main(string[] args) {
			// Null when there are no arguments; each mode check lower-cases the argument, so
			// "/CONSOLE" also matches.
			string firstArg=(args.Length>0) ? args[0] : null;
			// Runs before any mode, so install errors and startup traces reach server.log.
			InitializeTrace();

			// Console mode calls Initialize directly, without the service control manager, and
			// Main returns once Initialize finishes.
			if(firstArg!=null && firstArg.ToLower()=="/console") {
				WebServerService server=new WebServerService();
				server.Initialize();
			}
			else if(firstArg!=null && firstArg.ToLower()=="/install") {
				// An install failure is written to server.log and ends the process with exit code 1.
				try {
					System.Configuration.Install.TransactedInstaller ti = new System.Configuration.Install.TransactedInstaller();
					ProjectInstaller mi = new ProjectInstaller();
					ti.Installers.Add(mi); 
					// Points the installer at this running executable's path.
					String path = String.Format("/assemblypath={0}", Assembly.GetExecutingAssembly().Location);
					String[] cmdline = {path};
					System.Configuration.Install.InstallContext ctx = new System.Configuration.Install.InstallContext("", cmdline);
					ti.Context = ctx; 
					ti.Install(new Hashtable()); 
				}
				catch (Exception e) {
					Trace.WriteLine(e);
					Environment.ExitCode=1;
				}
			}
			else if(firstArg!=null && firstArg.ToLower()=="/uninstall") {
				// Same setup as the install branch but calls Uninstall; a failure is traced and
				// sets exit code 1.
				try {
					System.Configuration.Install.TransactedInstaller ti = new System.Configuration.Install.TransactedInstaller();
					ProjectInstaller mi = new ProjectInstaller();
					ti.Installers.Add(mi); 
					String path = String.Format("/assemblypath={0}", Assembly.GetExecutingAssembly().Location);
					String[] cmdline = {path};
					System.Configuration.Install.InstallContext ctx = new System.Configuration.Install.InstallContext("", cmdline);
					ti.Context = ctx; 
					ti.Uninstall(null);
				} catch (Exception e) {
					Trace.WriteLine(e);
					Environment.ExitCode=1;
				}
			}
			else {
				ServiceBase[] ServicesToRun;
			
				// With no argument or an unrecognised one, control passes to the service control
				// manager, which calls OnStart.
				ServicesToRun = new ServiceBase[] { new WebServerService() };

				ServiceBase.Run(ServicesToRun);
			}
		}

		/// <summary>
		/// Flushes so the exception text is on disk before the process may end.
		/// </summary>
		private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args) {
			Exception e=(Exception)args.ExceptionObject;
			Trace.WriteLine(e);
			Trace.Flush();
		}

		private static void Application_ThreadException(
			object sender,
			System.Threading.ThreadExceptionEventArgs e) {
			Trace.WriteLine(e.Exception);
			Trace.Flush();
		}

		private static void InitializeTrace() {
			AppDomain appDomain=AppDomain.CurrentDomain;
			appDomain.UnhandledException+=new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
			System.Windows.Forms.Application.ThreadException +=
				new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

			// Passes a size of 1*256*1024 = 262144 bytes and a count of 1, opens the file for
			// appending and shares it for reading and writing.
			FileStreamWithBackup serverLogStream=new FileStreamWithBackup(
				GetInstallationDir()+"\\server.log",
				1*256*1024,
				1,
				FileMode.Append,
				FileShare.Read|FileShare.Write);
			serverLogStream.CanSplitData=false;
			TextWriterTraceListenerWithTime serverLogTraceListener=new TextWriterTraceListenerWithTime(serverLogStream);
			// With AutoFlush, each trace write is flushed without an explicit Flush call.
			Trace.AutoFlush=true;
			Trace.Listeners.Add(serverLogTraceListener);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			// 
			// WebServerService
			// 
			this.CanShutdown = true;
			this.ServiceName = "DravoNor App Server";

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Set things in motion so your service can do its work.
		/// </summary>
		protected override void OnStart(string[] args) {
			// Runs the whole startup synchronously inside OnStart.
			Initialize();
		}
 
		/// <summary>
		/// Stop this service.
		/// </summary>
		protected override void OnStop() {
			// Only the dynamic DNS client is stopped here.
			if(dynDnsService!=null) {
				dynDnsService.Stop();
				dynDnsService.Dispose();
			}
		}

		private void Initialize() {
			Trace.WriteLine("DravoNor App Server starting up...");
			Trace.Flush();

			// Starts as the HKLM hive and is then replaced by the opened subkey; the finally block
			// closes whichever key it holds.
			RegistryKey rootRegKey=Registry.LocalMachine;
			RegistryKey webappsRegKey=null;
			try {
				rootRegKey=rootRegKey.OpenSubKey(ROOT_REGISTRY_KEY);
				// A missing port or rootredirecturl value gives null, so ToString throws and
				// Initialize stops before any server starts.
				string portStr=rootRegKey.GetValue("port").ToString();
				Server.RootRedirectUrl=rootRegKey.GetValue("rootredirecturl").ToString();
				// An empty port value skips everything that follows: no servers, no init URLs and
				// no DNS client.
				if(portStr!=null && portStr!=string.Empty) {
					port=int.Parse(portStr);

					webappsRegKey=rootRegKey.OpenSubKey("webapps");
					StartWebApps(webappsRegKey, port);

					// Starts after every web app is started and before any init URL is called.
					MappingUpdater.StartContinuousUpdates();

					// A failing URL is logged and the remaining URLs are still called.
					foreach(string url in initUrls) {
						try {
							InvokeUrl(url);
						}
						catch(Exception e) {
							Trace.WriteLine(e);
							Trace.Flush();
						}
					}

					// Do not start the dynamic DNS client if a standalone dynamic DNS client is installed or if the user specifies that we shouldn't
					if(!IsDynamicDnsClientInstalled() && GetUseDynamicDns()) {
						string username=GetWebServerDynamicDnsRegistryEntry(USERNAME);
						string password=GetWebServerDynamicDnsRegistryEntry(PASSWORD);
						string hostname=GetWebServerDynamicDnsRegistryEntry(HOSTNAME);
						string ipDetectionMethod=GetWebServerDynamicDnsRegistryEntry(IP_DETECTION_METHOD);
						// Any value other than exactly "local", including a missing value, selects
						// O1Remote.
						IPDetectionMethods method=IPDetectionMethods.O1Remote;
						if(ipDetectionMethod=="local") {
							method=IPDetectionMethods.Local;
						}
						// int.Parse throws if the interval is missing or not numeric, so the
						// client is never created.
						int checkIpInterval=int.Parse(GetWebServerDynamicDnsRegistryEntry(CHECKIP_INTERVAL));
						string getIPUrl=GetWebServerDynamicDnsRegistryEntry(GETIP_URL);
						string updateUrl=GetWebServerDynamicDnsRegistryEntry(UPDATE_URL);
						string registryBaseKey=ROOT_REGISTRY_KEY+@"\"+DYNAMIC_DNS_KEY;
						
						dynDnsService=new EmbeddableService(username, password, hostname, method, checkIpInterval, getIPUrl, updateUrl, registryBaseKey);
						dynDnsService.Start();
					}
				}
			}
			finally {
				// Both keys are closed even when startup throws partway through.
				if(webappsRegKey!=null) {
					webappsRegKey.Close();
				}
				if(rootRegKey!=null) {
					rootRegKey.Close();
				}
			}
		}

		/// <summary>
		/// Each web app is handled on its own. Example: with subkeys A and B, where B lacks
		/// initurl, ToString throws for B before its URL is added. B is logged and skipped, while
		/// A's server keeps running.
		/// </summary>
		private void StartWebApps(RegistryKey webappsRegKey, int port) {
			foreach(string webappName in webappsRegKey.GetSubKeyNames()) {
				RegistryKey webappRegKey=null;
				try {
					webappRegKey=webappsRegKey.OpenSubKey(webappName);
					string physicalPath=webappRegKey.GetValue("physicalpath").ToString();
					string virtualPath=webappRegKey.GetValue("virtualpath").ToString();
					string initUrl=webappRegKey.GetValue("initurl").ToString();
					initUrls.Add(initUrl);

					Server server=new Server(port, virtualPath, physicalPath);
					server.Start();
					servers.Add(server);
				}
				catch(Exception e) {
					Trace.WriteLine(e);
					Trace.Flush();
				}
				finally {
					if(webappRegKey!=null) {
						webappRegKey.Close();
					}
				}
			}
		}

		/// <summary>
		/// Only the presence of the standalone client's key matters; the key is opened and closed
		/// without being read.
		/// </summary>
		private static bool IsDynamicDnsClientInstalled() {
			RegistryKey registryKey=null;
			try {
				registryKey=Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DravoNor Software\Dynamic DNS Client");
				if(registryKey!=null) {
					return true;
				}
			}
			finally {
				if(registryKey!=null) {
					registryKey.Close();
				}
			}
			return false;
		}

		/// <summary>
		/// A missing value returns null. The cast throws if the stored value is not a string.
		/// </summary>
		private static string GetWebServerDynamicDnsRegistryEntry(string strKey) {
			RegistryKey key=null;
			try {
				key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DravoNor Software\Web Server\dyndns");
				return(string)key.GetValue(strKey);
			}
			finally {
				if(key!=null) {
					key.Close();
				}
			}
		}

		private static string GetShoeboxRegistryEntry(string strKey) {
			RegistryKey key=null;
			try {
				key = Registry.LocalMachine.OpenSubKey(ESB_ROOT_REGISTRY_KEY);
				return(string)key.GetValue(strKey);
			}
			finally {
				if(key!=null) {
					key.Close();
				}
			}
		}

		/// <summary>
		/// bool.Parse accepts only "true" or "false" in any letter case and throws on null, which
		/// ends Initialize after the web apps have already started.
		/// </summary>
		private static bool GetUseDynamicDns() {
			return bool.Parse(GetWebServerDynamicDnsRegistryEntry("usedynamicdns"));
		}

		/// <summary>
		/// Supplies the directory that holds server.log.
		/// </summary>
		private static string GetInstallationDir() {
			RegistryKey rootRegKey=Registry.LocalMachine;
			try {
				rootRegKey=rootRegKey.OpenSubKey(ROOT_REGISTRY_KEY);
				return rootRegKey.GetValue("installationdir").ToString();
			}
			finally {
				if(rootRegKey!=null) {
					rootRegKey.Close();
				}
			}
		}
	}
}
