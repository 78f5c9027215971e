using System;

namespace PELRITRO.DynDNS
{
	/// <summary>
	/// Serializable so mappings can cross a remoting boundary, as
	/// IDynDNSRemoteAdmin.GetAddressMappings returns them.
	/// </summary>
	[Serializable]
	public class AddressMapping
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="site">The site name</param>
		/// <param name="domains">The domains that belongs to the site</param>
		/// <param name="ipaddress">The mapping ip address</param>
		public AddressMapping(string site, string[] domains, string ipaddress)
		{
			// The domains array is kept by reference, not copied, so the caller's later changes
			// show through Domains.
			this.site = site;
			this.domains = domains;
			this.ipaddress = ipaddress;
		}

		/// <summary>
		/// Returns the site name.
		/// </summary>
		public string Site
		{
			get
			{
				return site;
			}
		}

		/// <summary>
		/// Returns the domains that belongs to the site.
		/// </summary>
		public string[] Domains
		{
			get
			{
				return domains;
			}
		}

		/// <summary>
		/// Returns the ip address of the mapping.
		/// </summary>
		public string IPAddress
		{
			get
			{
				return ipaddress;
			}
		}

		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		/// <returns>StringBuilder</returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append("AddressMapping\n\tsite=" + site + "\n\tdomains=");

			foreach(string s in domains)
			{
				sb.Append(s);
				sb.Append(",");
			}

			// Drops the trailing comma; with an empty domains array this removes the '=' instead.
			sb.Remove(sb.Length - 1, 1);

			sb.Append("\n\tipaddress=" + ipaddress + "\n");

			return sb.ToString();
		}

		private string site;
		private string[] domains;
		private string ipaddress;
	}
}
