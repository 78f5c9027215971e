using System;

namespace PELRITRO.DynDNS
{
	/// <summary>
	/// Serializable so status can be returned through IDynDNSRemoteAdmin.
	/// </summary>
	[Serializable]
	public class DynDNSStatus
	{
		/// <summary>
		/// Immutable snapshot; values are fixed at construction.
		/// </summary>
		public DynDNSStatus(string ipaddress, DateTime lastupdate, DateTime lastdetect, bool connectsuccess, string connectErrorMessage)
		{
			this.ipaddress = ipaddress;
			this.lastupdate = lastupdate;
			this.lastdetect = lastdetect;
			this.connectsuccess = connectsuccess;
			this.connectErrorMessage = connectErrorMessage;
		}

		/// <summary>
		/// The host's IP address.
		/// </summary>
		public string IPAddress
		{
			get
			{
				return this.ipaddress;
			}
		}

		/// <summary>
		/// When the Dynamic DNS last updated.
		/// </summary>
		public DateTime LastUpdate
		{
			get
			{
				return this.lastupdate;
			}
		}

		/// <summary>
		/// When the Dynamic DNS last detected.
		/// </summary>
		public DateTime LastDetect
		{
			get
			{
				return this.lastdetect;
			}
		}

		/// <summary>
		/// True if the last connection to the dynamic DNS server was successful otherwise false
		/// </summary>
		public bool ConnectSuccess
		{
			get
			{
				return this.connectsuccess;
			}
		}

		/// <summary>
		/// The last error message from connecting to the dynamic DNS server if there was one
		/// </summary>
		public string ConnectErrorMessage
		{
			get
			{
				return this.connectErrorMessage;
			}
		}

		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		/// <returns>StringBuilder</returns>
		public override string ToString()
		{
			return "Dynamic DNS Status:" + 
				"\n\tIP Address: " + ipaddress + 
				"\n\tLast IP Detection time: " + lastdetect + 
				"\n\tLast Update time: " + lastupdate +
				"\n\tError Message: " + connectErrorMessage +
				"\n";		}

		private string ipaddress;
		private DateTime lastupdate;
		private DateTime lastdetect;
		private bool connectsuccess;
		private string connectErrorMessage;
	}
}
