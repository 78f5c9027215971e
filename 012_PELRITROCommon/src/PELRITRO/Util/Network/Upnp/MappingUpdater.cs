using System;
using System.Threading;
using NATUPNPLib;
using PELRITRO.Activation.Config;

namespace PELRITRO.Util.Network.Upnp
{
	/// <summary>
	/// Keeps the router's TCP port mapping of the app server's port to this machine.
	/// </summary>
	public class MappingUpdater
	{
		private const string PROTOCOL = "TCP";
		private const string DESCRIPTION = "DravoNor App Server";
		private const int UPDATE_INTERVAL = 5 * 60 * 1000;
		private const int ATTEMPTS = 3;
		private const int RETRY_DELAY = 500;
		private static Timer timer;
		private static UPnPNATClass upnpNat;

		/// <summary>
		/// Maps the server's port at once, then again on a timer, whenever the mapping is missing.
		/// </summary>
		public static void StartContinuousUpdates()
		{
			upnpNat = new UPnPNATClass();
			Update(null);
			timer = new Timer(new TimerCallback(Update), null, UPDATE_INTERVAL, UPDATE_INTERVAL);
		}

		private static void Update(object state)
		{
			try
			{
				PortMappingCollection mappings = GetStaticPortCollection(upnpNat, ATTEMPTS, RETRY_DELAY);
				if (mappings == null)
					return;
				int port = ActivatorConfig.GetServerPort();
				string localIP = IPUtil.GetLocalIPAddress();
				StaticPortMapping mapping = mappings[port, PROTOCOL];
				if (mapping != null && mapping.InternalClient == localIP && mapping.InternalPort == port)
					return;
				if (mapping != null)
					mappings.Remove(port, PROTOCOL);
				mappings.Add(port, PROTOCOL, port, localIP, true, DESCRIPTION);
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e);
			}
		}

		/// <summary>
		/// The router's static port mappings, or null where there is no UPnP router. The router
		/// may take a moment to be found, so it is asked again a few times.
		/// </summary>
		/// <param name="nat">The NAT object to ask; null for a new one.</param>
		/// <param name="attempts">How often to ask; null for once.</param>
		/// <param name="retryDelay">Milliseconds between two attempts; null for none.</param>
		public static PortMappingCollection GetStaticPortCollection(UPnPNATClass nat, int? attempts, int? retryDelay)
		{
			if (nat == null)
				nat = new UPnPNATClass();
			for (int i = 0; ; i++)
			{
				PortMappingCollection mappings = nat.StaticPortMappingCollection;
				if (mappings != null || i + 1 >= (attempts ?? 1))
					return mappings;
				Thread.Sleep(retryDelay ?? 0);
			}
		}

		/// <summary>
		/// Removes the router's TCP mapping of the external port when it points at localIP.
		/// </summary>
		public static void RemovePortMapping(PortMappingCollection mappings, string localIP, int port)
		{
			if (mappings == null)
				return;
			StaticPortMapping mapping = mappings[port, PROTOCOL];
			if (mapping != null && mapping.InternalClient == localIP)
				mappings.Remove(port, PROTOCOL);
		}
	}
}
