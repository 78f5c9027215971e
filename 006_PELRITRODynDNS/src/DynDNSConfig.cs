using System;

namespace PELRITRO.DynDNS
{
	/// <summary>
	/// DynDNSConfig is a container for all the settings to be used by Dynamic DNS Clients.
	/// </summary>
	[Serializable]
	public class DynDNSConfig
	{
		public DynDNSConfig() {}

		/// <summary>
		/// The username
		/// </summary>
		public string Username
		{
			get
			{
				return this.username;
			}
			set
			{
				this.username = value;
			}
		}

		/// <summary>
		/// The password
		/// </summary>
		public string Password
		{
			get
			{
				return this.password;
			}
			set
			{
				this.password = value;
			}
		}

		/// <summary>
		/// The method to be used to detect the IP address.
		/// </summary>
		public string IPDetectionMethod
		{
			get
			{
				return this.ipdetectionmethod;
			}
			set
			{
				this.ipdetectionmethod = value;
			}
		}
		
		/// <summary>
		/// A site is AKA a group of domains. A group can contain one or more domains.
		/// </summary>
		public string Site
		{
			get
			{
				return this.site;
			}
			set
			{
				this.site = value;
			}
		}
		
		/// <summary>
		/// IP Check Interval.
		/// This is the interval to check the current IP address with the stored IP address.
		/// </summary>
		public long CheckIPInterval
		{
			get
			{
				return this.checkipinterval;
			}
			set
			{
				this.checkipinterval = value;
			}
		}
		

		/// <summary>
		/// Indicates whether to user proxy information specified.
		/// </summary>
		public string UseProxy
		{
			get
			{
				return this.useproxy;
			}
			set
			{
				this.useproxy = value;
			}
		}

		/// <summary>
		/// The HTTP port for Dynamic DNS
		/// </summary>
		public int Port
		{
			get
			{
				return this.port;
			}
			set
			{
				this.port = value;
			}
		}

		/// <summary>
		/// The proxy host to use when connecting to the Dynamic DNS Service.
		/// </summary>
		public string ProxyHost
		{
			get
			{
				return this.proxyhost;
			}
			set
			{
				this.proxyhost = value;
			}
		}

		/// <summary>
		/// The proxy port to use when conecting to the Dynamic DNS Service.
		/// </summary>
		public int ProxyPort
		{
			get
			{
				return this.proxyport;
			}
			set
			{
				this.proxyport = value;
			}
		}

		/// <summary>
		/// Indicates whether to use proxy authentication information specified.
		/// </summary>
		public string UseProxyAuth
		{
			get
			{
				return this.useproxyauth;
			}
			set
			{
				this.useproxyauth = value;
			}
		}

		/// <summary>
		/// The username to use when authenticating itself to the proxy.
		/// </summary>
		public string ProxyUsername
		{
			get
			{
				return this.proxyusername;
			}
			set
			{
				this.proxyusername = value;
			}

		}

		/// <summary>
		/// The password to use when authenticating itself to the proxy.
		/// </summary>
		public string ProxyPassword
		{
			get
			{
				return this.proxypassword;
			}
			set
			{
				this.proxypassword = value;
			}
		}

		/// <summary>
		/// Indicates whether to use ping to determine when to update the LDNS
		/// </summary>
		public string UsePing
		{
			get
			{
				return this.useping;
			}
			set
			{
				this.useping = value;
			}
		}

		/// <summary>
		/// The hostname to ping
		/// </summary>
		public string PingHost
		{
			get
			{
				return this.pinghost;
			}
			set
			{
				this.pinghost = value;
			}
		}

		/// <summary>
		/// The ping interval.
		/// </summary>
		public long PingInterval
		{
			get
			{
				return this.pinginterval;
			}
			set
			{
				// Clamps up to one minute; for example, 5000 is stored as 60000.
				if(value < Constants.pinginterval)
					pinginterval = Constants.pinginterval;
				else
					pinginterval = value;
			}
		}

		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		/// <returns>StringBuilder</returns>
		public override string ToString()
		{
			return "Dynamic DNS Configuration:" +
				"\n\tUsername: " + username +
				"\n\tPassword: " + password + 
				"\n\tSite: " + site + 
				"\n\tIP Address Detection Method: " + ipdetectionmethod + 
				"\n\tCheck IP Address Interval: " + checkipinterval + 
				"\n";
		}

		private string username;
		private string password;
		private string ipdetectionmethod;
		private string site;
		private long checkipinterval;
		private int port;
		private string useproxy;
		private string proxyhost;
		private int proxyport;
		private string useproxyauth;
		private string proxyusername;
		private string proxypassword;
		private string useping;
		private string pinghost;
		private long pinginterval;
	}
}
