using PELRITRO.DynDNS;
using System.Runtime.Remoting.Messaging;

namespace PELRITRO.DynDNS.RemoteAdmin
{
	/// <summary>
	/// Remoting contract, so every type it passes must be serializable.
	/// </summary>
	public interface IDynDNSRemoteAdmin
	{
		/// <summary>
		/// Immediately updates the IP based on the current detection method and regardless of IP change
		/// </summary>
		DynDNSStatus ForceUpdate();
		
		/// <summary>
		/// Gets the status of the service
		/// </summary>
		DynDNSStatus GetStatus();

		/// <summary>
		/// Gets the configuration of the service
		/// </summary>
		DynDNSConfig GetConfig();

		/// <summary>
		/// Sets the configuration of the service
		/// </summary>
		void SetConfig(DynDNSConfig config);

		/// <summary>
		/// Gets the address mappings
		/// </summary>
		AddressMapping[] GetAddressMappings();

		/// <summary>
		/// Sets the username and password for authentication purposes.
		/// </summary>
		/// <param name="user">The username</param>
		/// <param name="password">The password</param>
		void SetAuth(string user, string password);
	}
}
