using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace PELRITRO.Util.Network
{
	public class IPUtil
	{
		/// <summary>
		/// This machine's IPv4 address on its first working network, or the loopback address.
		/// </summary>
		public static string GetLocalIPAddress()
		{
			foreach (NetworkInterface network in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (network.OperationalStatus == OperationalStatus.Down || network.NetworkInterfaceType == NetworkInterfaceType.Loopback)
					continue;
				foreach (UnicastIPAddressInformation address in network.GetIPProperties().UnicastAddresses)
				{
					if (address.Address.AddressFamily == AddressFamily.InterNetwork)
						return address.Address.ToString();
				}
			}
			return "127.0.0.1";
		}
	}
}
