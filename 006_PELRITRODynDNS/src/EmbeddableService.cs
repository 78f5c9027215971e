using System;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using PELRITRO.DynDNS;
using Microsoft.Win32;

namespace PELRITRO.DynDNS
{
	/// <summary>
	/// Runs timed IP checks and updates. State is kept under HKLM at serviceKeyName, which must
	/// already exist.
	/// </summary>
	public class EmbeddableService :IDisposable
	{
		/// <summary>
		/// Sets up a Dynamic DNS Client to be used by custom Dynamic DNS
		/// clients.
		/// </summary>
		/// <param name="ipDetectionMethod">The way the client detects IP address</param>
		/// <param name="checkInterval">The interval to check the internet IP address to the last stored IP address.</param>
		/// <param name="getIPUrl">The url to access to get the remote IP address and authenticate. Applies only for ipDetectionMethod = 'O1Remote' or 'CustomRemote'</param>
		/// <param name="updateUrl">The url to access to get the remote IP address and authenticate</param>
		/// <param name="serviceKeyName">The registry location where the dynamic dns service information are stored</param>
		public EmbeddableService(string username, string password, string hostname, 
			IPDetectionMethods ipDetectionMethod, long checkInterval,			
			string getIPUrl, string updateUrl, string serviceKeyName)
		{
			if(username == null || password == null || hostname == null || getIPUrl == null ||
				updateUrl == null || serviceKeyName == null)
				throw new ArgumentNullException();

			this.username = username;
			this.password = password;
			this.hostname = hostname;
			this.getIPUrl = getIPUrl;
			this.updateUrl = updateUrl;
			this.serviceKeyName = serviceKeyName;

			this.ipDetectionMethod = ipDetectionMethod;

			// Only O1Remote is held to the 10-minute floor; the other methods accept any interval.
			if(ipDetectionMethod == IPDetectionMethods.O1Remote)
			{
				if(checkInterval < Constants.o1remoteinterval)
					this.checkInterval = Constants.o1remoteinterval;
				else
					this.checkInterval = checkInterval;
			}
			else
				this.checkInterval = checkInterval;

			
			credential = new NetworkCredential(username, password);

			// This cast throws InvalidCastException if the global proxy is not a WebProxy.
			proxy = (WebProxy)GlobalProxySelection.Select;
		}

		/// <summary>
		/// Timer event that checks and updates the Dynamic DNS service
		/// </summary>
		public void Run(object source, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				string remoteip = Client.GetIPAddress(getIPUrl, ipDetectionMethod, credential, proxy);

				//set last detect time
				SetDetectSuccessful();

				//detection was successful, now get the last ip address and compare
				string ipaddress = GetStoredIPAddress();

				//only update the stored IP if it's different from the remote or if this
				//method is called during initial connection
				if(remoteip != ipaddress || source == null)
				{
					StoreIPAddress(Client.Update(updateUrl, site, hostname, credential, proxy));
					
					//set successful update time
					SetUpdateSuccessful();
				}

				//from here the operation was successful, which means we can set
				//that our the last sync was successful
				SetConnectSuccessful();
			}
			catch(UnauthorizedException ex)
			{
				// Bad credentials or a missing domain stop the timer and disable updating until
				// reconfigured.
				Stop();
				SetConnectFailed(ex.Message);
				SetUseDynamicDns(false);
				ShowAccountNotification();
			}
			catch(DomainNameNotExistsException ex)
			{
				Stop();
				SetConnectFailed(ex.Message);
				SetUseDynamicDns(false);
			}
			catch(ConnectionException ex)
			{
				SetConnectFailed(ex.Message);
			}
			catch(DynDNSException ex)
			{
				SetConnectFailed(ex.Message);
			}
			catch(IPAddressDetectionException ex)
			{
				SetConnectFailed(ex.Message);
			}
		}

		/// <summary>
		/// Sets the interval for future checksIP calls.
		/// </summary>
		public double RuntimeCheckIPInterval
		{
			// Throws NullReferenceException before Start has created the timer.
			set
			{
				checkDynDNSTimer.Interval = value;
			}
			get
			{
				return checkDynDNSTimer.Interval;
			}
		}

		/// <summary>
		/// Start the timer
		/// </summary>
		public void Start()
		{
			//create the timer to check IP address intervals
			if(checkDynDNSTimer == null)
			{
				// Interval is given in milliseconds; the timer keeps AutoReset true, so it
				// repeats.
				checkDynDNSTimer = new System.Timers.Timer(checkInterval);

				checkDynDNSTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.Run);
			}
			else
			{
				checkDynDNSTimer.Interval = checkInterval;
			}

			//do an initial update
			try
			{
				StoreIPAddress(Client.Update(updateUrl, site, hostname, credential, proxy));
				
				//since Client.Update() was successful we now need to update the
				//last sync information
				SetUpdateSuccessful();

				checkDynDNSTimer.Start();
			}
			catch(UnauthorizedException ex)
			{
			SetConnectFailed(ex.Message);
			SetUseDynamicDns(false);
			ShowAccountNotification();
			}
			catch(DomainNameNotExistsException ex)
			{
				SetConnectFailed(ex.Message);
				SetUseDynamicDns(false);
			}
			catch(ConnectionException ex)
			{
				SetConnectFailed(ex.Message);
				// As in Run, a connection or server error leaves the timer to try again.
				checkDynDNSTimer.Start();
			}
			catch(DynDNSException ex)
			{
				SetConnectFailed(ex.Message);
				checkDynDNSTimer.Start();
			}
		}
		
		/// <summary>
		/// Stops the timer that periodically updates the
		/// Dynamic DNS Service.
		/// </summary>
		public void Stop()
		{
			if(checkDynDNSTimer != null)
				checkDynDNSTimer.Stop();
		}

		/// <summary>
		/// Retrieves the Last Known IP Address from local storage
		/// </summary>
		/// <returns>A string</returns>
		public string GetStoredIPAddress()
		{
			RegistryKey servicekey = null;
			try
			{
				// OpenSubKey returns null for a missing key, so the next line throws
				// NullReferenceException.
				servicekey = Registry.LocalMachine.OpenSubKey(serviceKeyName);
				return (string)servicekey.GetValue("ipaddress");
			}
			finally
			{
				if(servicekey != null)
					servicekey.Close();
			}
		}

		/// <summary>
		/// Store the given IP address to local storage
		/// </summary>
		/// <param name="ipaddress">The IP address to store</param>
		public void StoreIPAddress(string ipaddress)
		{
			RegistryKey servicekey = null;
			try
			{
				// Opens for writing; this needs write access to HKLM.
				servicekey = Registry.LocalMachine.OpenSubKey(serviceKeyName, true);
				servicekey.SetValue("ipaddress", ipaddress);
			}
			finally
			{
				if(servicekey != null)
					servicekey.Close();
			}
		}

		/// <summary>
		/// Sets the last sucessful date of IP detection
		/// </summary>
		public void SetDetectSuccessful()
		{
			RegistryKey servicekey = null;
			try
			{
				servicekey = Registry.LocalMachine.OpenSubKey(serviceKeyName, true);
				// The time is stored in the current culture's string format.
				servicekey.SetValue("lastdetecttime", DateTime.Now.ToString());
			}
			finally
			{
				if(servicekey != null)
					servicekey.Close();
			}
		}

		/// <summary>
		/// Sets the last sucessful date of registered information update
		/// </summary>
		public void SetUpdateSuccessful()
		{
			RegistryKey servicekey = null;
			try
			{
				servicekey = Registry.LocalMachine.OpenSubKey(serviceKeyName, true);
				servicekey.SetValue("lastupdatetime", DateTime.Now.ToString());
			}
			finally
			{
				if(servicekey != null)
					servicekey.Close();
			}
		}

		public void SetConnectSuccessful()
		{
			RegistryKey servicekey = null;
			try
			{
				servicekey = Registry.LocalMachine.OpenSubKey(serviceKeyName, true);
				servicekey.SetValue("connectsuccess", "True");
			}
			finally
			{
				if(servicekey != null)
					servicekey.Close();
			}
		}

		public void SetConnectFailed(string errorMessage)
		{
			RegistryKey servicekey = null;
			try
			{
				servicekey = Registry.LocalMachine.OpenSubKey(serviceKeyName, true);
				servicekey.SetValue("connectsuccess", "False");
				servicekey.SetValue("connecterrormsg", errorMessage);
			}
			finally
			{
				if(servicekey != null)
					servicekey.Close();
			}
		}
		

		public void SetUseDynamicDns(bool use)
		{
			RegistryKey servicekey = null;
			try
			{
				servicekey = Registry.LocalMachine.OpenSubKey(serviceKeyName, true);
				servicekey.SetValue("usedynamicdns", use.ToString());
			}
			finally
			{
				if(servicekey != null)
					servicekey.Close();
			}
		}

		private void ShowAccountNotification()
		
		{
			ShowNotification("Your Lumora username or password is incorrect. If you have recently changed your password, please update your account information by right-clicking on 'Albums' and selecting 'Properties'.");
		}

		private void ShowNotification(string body)
		{
			// ServiceNotification lets a service show the box on the active desktop; the owner
			// must be null.
			MessageBox.Show(
				null, 
				body, 
				"Lumora Software",
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button1,
				MessageBoxOptions.ServiceNotification);
		}

		/// <summary>
		/// Frees resouces associated with this service.
		/// </summary>
		public void Dispose()
		{
			//need to dispose the timer since as far as we know, this is the only
			//object we're using that needs it
			if(checkDynDNSTimer != null)
				checkDynDNSTimer.Dispose();
		}

		/// <summary>
		/// Used only when hostname is null, but the constructor requires a hostname.
		/// </summary>
		private const string site = "default";
		private IPDetectionMethods ipDetectionMethod = IPDetectionMethods.O1Remote;
		private WebProxy proxy = null;
		private long checkInterval = Constants.o1remoteinterval;
		private System.Timers.Timer checkDynDNSTimer;
		private string username;
		private string password;
		private string hostname;
		private string getIPUrl;
		private string updateUrl;
		private NetworkCredential credential;
		private string serviceKeyName;
	}
}
