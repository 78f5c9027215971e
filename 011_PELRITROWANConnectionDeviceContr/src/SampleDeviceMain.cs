/*
 * Runs a console control point that watches for WAN connection devices and prints each one's name
 * as it appears or leaves. When a device arrives, it lists the state variables of the device's
 * WANIPConnection service and asks for port mappings through that service. Main subscribes both
 * handlers before calling Start. It then blocks on Console.ReadLine so callbacks can arrive.
 */
using System;

using Intel.UPNP;

namespace PELRITRO.WANConnectionDeviceControlPoint
{
	class SampleDeviceMain
	{
		[STAThread]
		static void Main(string[] args)
		{
			Console.WriteLine("Intel's UPnP .NET Framework Stack");
			Console.WriteLine("Intel StackBuilder Build#" + Intel.UPNP.Platform.CurrentBuild);

	
			WANConnectionDeviceDiscovery sp = new WANConnectionDeviceDiscovery();
			// Handlers are attached before Start, because Start begins discovery and a device may
			// be reported at once.
			sp.OnAddedDevice += new WANConnectionDeviceDiscovery.DiscoveryHandler(AddSink);
			sp.OnRemovedDevice += new WANConnectionDeviceDiscovery.DiscoveryHandler(RemoveSink);
			
			Console.WriteLine("Press return to stop CP.");
			sp.Start();
			Console.ReadLine();
		}
		static void AddSink(WANConnectionDeviceDiscovery sender, UPnPDevice d)
		{
			Console.WriteLine("Added Device: " + d.FriendlyName);
			// Takes the first WANIPConnection service only; a device without one is left alone.
			UPnPService[] services = d.GetServices(CpWANIPConnectionService.SERVICE_NAME);
			if (services.Length == 0) return;
			CpWANIPConnectionService rs2 = new CpWANIPConnectionService(services[0]);
			UPnPService s = rs2.GetUPnPService();
			UPnPStateVariable[] vars = s.GetStateVariables();
			foreach(UPnPStateVariable v in vars)
			{
				Console.WriteLine(v.Name);
			}
			// A router refusal of either mapping prints its description.
			try
			{
				// Per the UPnP AddPortMapping argument order: any remote host, external TCP port
				// 8086 to internal port 8086 on the given client, enabled, with a 60-second lease.
				rs2.Sync_AddPortMapping("",8086,CpWANIPConnectionService.Enum_PortMappingProtocol.TCP,8086,"192.168.0.6",true,"TestMapping",60);
			}
			catch(UPnPInvokeException e)
			{
				Console.WriteLine(e.UPNP.ErrorDescription);
			}
			try
			{
				rs2.Sync_AddPortMapping("",8086,CpWANIPConnectionService.Enum_PortMappingProtocol.TCP,8086,"192.168.0.7",true,"TestMapping",60);
			}
			catch(UPnPInvokeException e)
			{
				Console.WriteLine(e.UPNP.ErrorDescription);
			}
		}
		static void RemoveSink(WANConnectionDeviceDiscovery sender, UPnPDevice d)
		{
			Console.WriteLine("Removed Device: " + d.FriendlyName);
		}
	}
}
