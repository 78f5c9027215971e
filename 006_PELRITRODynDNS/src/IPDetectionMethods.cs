namespace PELRITRO.DynDNS
{
	/// <summary>
	/// Possible IP detection methods
	/// </summary>
	public enum IPDetectionMethods
	{
		/// <summary>
		/// Only O1Remote goes to the network; every other value uses the local host address.
		/// </summary>
		Local,
		O1Remote,
		CustomRemote,
		Router
	}
}
