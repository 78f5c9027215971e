// Stand-in for Intel's UPnP .NET stack (namespaces Intel.UPNP and Intel.Utilities), with only the
// types and members that the WAN connection device control point uses. The network and the router
// behind it are a plain stand-in too: one WANConnectionDevice holding one WANIPConnection:1
// service whose actions work on an in-memory port mapping table. The router's external address is
// the environment variable UPNP_EXTERNAL_IP, by default this machine's own IPv4 address.
using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace Intel.Utilities
{
	/// <summary>
	/// An event whose handlers are held weakly: Fire calls those whose target is still alive.
	/// </summary>
	public class WeakEvent
	{
		private class Handler
		{
			public WeakReference Target;
			public MethodInfo Method;
			public Type DelegateType;
		}

		private readonly ArrayList handlers = new ArrayList();

		public void Register(Delegate handler)
		{
			if (handler == null)
				return;
			Handler h = new Handler();
			// A static method has no target to collect.
			h.Target = handler.Target == null ? null : new WeakReference(handler.Target);
			h.Method = handler.Method;
			h.DelegateType = handler.GetType();
			lock (handlers)
				handlers.Add(h);
		}

		public void UnRegister(Delegate handler)
		{
			lock (handlers)
			{
				foreach (Handler h in handlers)
				{
					if (h.Method == handler.Method && (h.Target == null ? handler.Target == null : h.Target.Target == handler.Target))
					{
						handlers.Remove(h);
						return;
					}
				}
			}
		}

		public void Fire(params object[] args)
		{
			Handler[] all;
			lock (handlers)
				all = (Handler[])handlers.ToArray(typeof(Handler));
			foreach (Handler h in all)
			{
				object target = h.Target == null ? null : h.Target.Target;
				if (h.Target != null && target == null)
				{
					lock (handlers)
						handlers.Remove(h);
					continue;
				}
				Delegate.CreateDelegate(h.DelegateType, target, h.Method).DynamicInvoke(args);
			}
		}
	}
}

namespace Intel.UPNP
{
	public class Platform
	{
		public static string CurrentBuild
		{
			get { return "stand-in 1.0"; }
		}
	}

	public class UPnPArgument
	{
		public string Name;
		public object DataValue;

		public UPnPArgument(string name, object dataValue)
		{
			Name = name;
			DataValue = dataValue;
		}
	}

	public class UPnPAction
	{
		public readonly string Name;

		public UPnPAction(string name)
		{
			Name = name;
		}
	}

	public class UPnPCustomException : Exception
	{
		public readonly int ErrorCode;
		public readonly string ErrorDescription;

		public UPnPCustomException(int errorCode, string errorDescription) : base(errorDescription)
		{
			ErrorCode = errorCode;
			ErrorDescription = errorDescription;
		}
	}

	public class UPnPInvokeException : Exception
	{
		public readonly string MethodName;
		public readonly UPnPArgument[] Arguments;
		public readonly UPnPCustomException UPNP;

		public UPnPInvokeException(string methodName, UPnPArgument[] arguments, int errorCode, string errorDescription)
			: base(methodName + ": " + errorCode + " " + errorDescription)
		{
			MethodName = methodName;
			Arguments = arguments;
			UPNP = new UPnPCustomException(errorCode, errorDescription);
		}
	}

	public class UPnPStateVariable
	{
		public delegate void ModifiedHandler(UPnPStateVariable sender, object NewValue);
		public event ModifiedHandler OnModified;
		public readonly string Name;
		public readonly string[] AllowedStringValues;
		private object value;

		public UPnPStateVariable(string name, object value, string[] allowedStringValues)
		{
			Name = name;
			this.value = value;
			AllowedStringValues = allowedStringValues;
		}

		public object Value
		{
			get { return value; }
			set
			{
				this.value = value;
				ModifiedHandler modified = OnModified;
				if (modified != null)
					modified(this, value);
			}
		}
	}

	public class UPnPService
	{
		public delegate void UPnPEventSubscribeHandler(UPnPService sender, bool SubscribeOK);
		public delegate void UPnPServiceInvokeHandler(UPnPService sender, string MethodName, UPnPArgument[] Args, object ReturnValue, object Tag);
		public delegate void UPnPServiceInvokeErrorHandler(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object Tag);
		public event UPnPEventSubscribeHandler OnSubscribe;

		public readonly string ServiceURN;
		public readonly string Version;
		private readonly Hashtable variables = new Hashtable();
		private readonly ArrayList variableOrder = new ArrayList();
		private readonly WANIPConnectionRouter router;

		internal UPnPService(string serviceURN, string version, WANIPConnectionRouter router)
		{
			ServiceURN = serviceURN;
			Version = version;
			this.router = router;
		}

		internal UPnPStateVariable AddStateVariable(string name, object value, params string[] allowed)
		{
			UPnPStateVariable variable = new UPnPStateVariable(name, value, allowed.Length == 0 ? null : allowed);
			variables[name] = variable;
			variableOrder.Add(variable);
			return variable;
		}

		public UPnPStateVariable[] GetStateVariables()
		{
			return (UPnPStateVariable[])variableOrder.ToArray(typeof(UPnPStateVariable));
		}

		public UPnPStateVariable GetStateVariableObject(string name)
		{
			return (UPnPStateVariable)variables[name];
		}

		public object GetStateVariable(string name)
		{
			UPnPStateVariable variable = GetStateVariableObject(name);
			return variable == null ? null : variable.Value;
		}

		public UPnPAction GetAction(string name)
		{
			return router.HasAction(name) ? new UPnPAction(name) : null;
		}

		/// <summary>
		/// Reports success to the callback and to OnSubscribe at once and ignores timeout, unlike
		/// the library, which sends a UPnP SUBSCRIBE request to the device; no event ever comes
		/// from a device here, only OnModified when the router's own code sets a variable.
		/// </summary>
		public void Subscribe(int timeout, UPnPEventSubscribeHandler callback)
		{
			if (callback != null)
				callback(this, true);
			UPnPEventSubscribeHandler subscribed = OnSubscribe;
			if (subscribed != null)
				subscribed(this, true);
		}

		/// <summary>
		/// Invokes the action; out arguments are filled in Args. A UPnP error throws UPnPInvokeException.
		/// </summary>
		public object InvokeSync(string methodName, UPnPArgument[] args)
		{
			// Calls the in-memory router directly in this process, where the library sends a SOAP
			// request to the device's control URL.
			return router.Invoke(methodName, args);
		}

		/// <summary>
		/// Invokes the action on a thread of its own; the result, or the error, goes to its handler.
		/// </summary>
		public void InvokeAsync(string methodName, UPnPArgument[] args, object tag, UPnPServiceInvokeHandler onResult, UPnPServiceInvokeErrorHandler onError)
		{
			ThreadPool.QueueUserWorkItem(delegate
			{
				object result;
				try
				{
					result = InvokeSync(methodName, args);
				}
				catch (UPnPInvokeException e)
				{
					if (onError != null)
						onError(this, methodName, args, e, tag);
					return;
				}
				if (onResult != null)
					onResult(this, methodName, args, result, tag);
			});
		}

		/// <summary>
		/// The default value of a type: null for reference types.
		/// </summary>
		public static object CreateObjectInstance(Type type, string value)
		{
			if (value != null)
				return Convert.ChangeType(value, type);
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
	}

	public class UPnPDevice
	{
		public readonly string FriendlyName;
		public readonly string DeviceURN;
		public UPnPDevice ParentDevice;
		private readonly UPnPService[] services;

		internal UPnPDevice(string friendlyName, string deviceURN, UPnPService[] services)
		{
			FriendlyName = friendlyName;
			DeviceURN = deviceURN;
			this.services = services;
		}

		/// <summary>
		/// The services whose type starts with the given URN (which may leave out the version).
		/// </summary>
		public UPnPService[] GetServices(string serviceURN)
		{
			ArrayList found = new ArrayList();
			foreach (UPnPService s in services)
				if (s.ServiceURN.StartsWith(serviceURN))
					found.Add(s);
			return (UPnPService[])found.ToArray(typeof(UPnPService));
		}
	}

	/// <summary>
	/// Finds the devices of the given type on the network (the stand-in's one router) and reports
	/// each to the handler, on a thread of its own.
	/// </summary>
	public class UPnPSmartControlPoint
	{
		public delegate void DeviceHandler(UPnPSmartControlPoint sender, UPnPDevice device);
		public delegate void ServiceHandler(UPnPSmartControlPoint sender, UPnPService service);
		public event DeviceHandler OnAddedDevice;
		public event DeviceHandler OnRemovedDevice;
		private readonly string deviceURN;

		public UPnPSmartControlPoint(DeviceHandler onAddedDevice, ServiceHandler onAddedService, string deviceURN)
		{
			// onAddedService is ignored here, so no service is ever reported through it, unlike
			// the library, which passes it the matching services it finds.
			OnAddedDevice += onAddedDevice;
			this.deviceURN = deviceURN;
			Rescan();
		}

		public void Rescan()
		{
			// No SSDP search goes out on the network: every call reports the same single router
			// again, as a new device.
			Thread search = new Thread(delegate()
			{
				UPnPDevice device = WANIPConnectionRouter.Network.Device;
				DeviceHandler added = OnAddedDevice;
				if (added != null && device.DeviceURN.StartsWith(deviceURN))
					added(this, device);
			});
			search.IsBackground = true;
			search.Start();
		}

		public void ForceDisposeDevice(UPnPDevice device)
		{
			DeviceHandler removed = OnRemovedDevice;
			if (removed != null)
				removed(this, device);
		}
	}

	/// <summary>
	/// The stand-in's router: a WANConnectionDevice with one WANIPConnection:1 service.
	/// </summary>
	internal class WANIPConnectionRouter
	{
		public static readonly WANIPConnectionRouter Network = new WANIPConnectionRouter();
		private static readonly string[] Actions = { "AddPortMapping", "GetNATRSIPStatus", "GetConnectionTypeInfo", "RequestConnection",
			"ForceTermination", "DeletePortMapping", "SetConnectionType", "GetExternalIPAddress", "GetStatusInfo",
			"GetGenericPortMappingEntry", "GetSpecificPortMappingEntry" };
		// Each mapping: RemoteHost, ExternalPort, Protocol, InternalPort, InternalClient, Enabled, Description, LeaseDuration
		private readonly ArrayList mappings = new ArrayList();
		private readonly DateTime started = DateTime.Now;
		public readonly UPnPDevice Device;
		private readonly UPnPService service;

		private WANIPConnectionRouter()
		{
			service = new UPnPService("urn:schemas-upnp-org:service:WANIPConnection:1", "1", this);
			service.AddStateVariable("ConnectionType", "IP_Routed");
			service.AddStateVariable("PossibleConnectionTypes", "IP_Routed", "Unconfigured", "IP_Routed", "IP_Bridged");
			service.AddStateVariable("ConnectionStatus", "Connected", "Unconfigured", "Connected", "Disconnected");
			service.AddStateVariable("Uptime", (uint)0);
			service.AddStateVariable("LastConnectionError", "ERROR_NONE", "ERROR_NONE", "ERROR_UNKNOWN");
			service.AddStateVariable("RSIPAvailable", false);
			service.AddStateVariable("NATEnabled", true);
			service.AddStateVariable("ExternalIPAddress", ExternalAddress());
			service.AddStateVariable("PortMappingNumberOfEntries", (ushort)0);
			service.AddStateVariable("PortMappingEnabled", false);
			service.AddStateVariable("PortMappingLeaseDuration", (uint)0);
			service.AddStateVariable("RemoteHost", "");
			service.AddStateVariable("ExternalPort", (ushort)0);
			service.AddStateVariable("InternalPort", (ushort)0);
			service.AddStateVariable("PortMappingProtocol", "TCP", "TCP", "UDP");
			service.AddStateVariable("InternalClient", "");
			service.AddStateVariable("PortMappingDescription", "");
			Device = new UPnPDevice("Stand-in Internet Gateway WAN Connection", "urn:schemas-upnp-org:device:WANConnectionDevice:1", new UPnPService[] { service });
		}

		private static string ExternalAddress()
		{
			string setting = Environment.GetEnvironmentVariable("UPNP_EXTERNAL_IP");
			if (!string.IsNullOrEmpty(setting))
				return setting;
			foreach (NetworkInterface network in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (network.NetworkInterfaceType == NetworkInterfaceType.Loopback)
					continue;
				foreach (UnicastIPAddressInformation address in network.GetIPProperties().UnicastAddresses)
					if (address.Address.AddressFamily == AddressFamily.InterNetwork)
						return address.Address.ToString();
			}
			return "";
		}

		public bool HasAction(string name)
		{
			return Array.IndexOf(Actions, name) >= 0;
		}

		private static object Arg(UPnPArgument[] args, string name)
		{
			foreach (UPnPArgument a in args)
				if (a.Name == name)
					return a.DataValue;
			return null;
		}

		private static void Set(UPnPArgument[] args, string name, object value)
		{
			foreach (UPnPArgument a in args)
				if (a.Name == name)
					a.DataValue = value;
		}

		private object[] Find(UPnPArgument[] args)
		{
			// Only the external port and protocol identify a mapping here; NewRemoteHost is stored
			// but never compared, whereas a WANIPConnection:1 router also keys its mappings on the
			// remote host.
			foreach (object[] m in mappings)
				if ((ushort)m[1] == (ushort)Arg(args, "NewExternalPort") && (string)m[2] == (string)Arg(args, "NewProtocol"))
					return m;
			return null;
		}

		private static readonly string[] MappingArguments = { "NewRemoteHost", "NewExternalPort", "NewProtocol", "NewInternalPort",
			"NewInternalClient", "NewEnabled", "NewPortMappingDescription", "NewLeaseDuration" };

		public object Invoke(string action, UPnPArgument[] args)
		{
			lock (this)
			{
				object[] mapping;
				switch (action)
				{
					case "AddPortMapping":
						mapping = Find(args);
						if (mapping != null && (string)mapping[4] != (string)Arg(args, "NewInternalClient"))
							throw new UPnPInvokeException(action, args, 718, "ConflictInMappingEntry");
						if (mapping != null)
							mappings.Remove(mapping);
						// NewLeaseDuration is stored but never counts down, so a mapping stays
						// until it is deleted, unlike a WANIPConnection:1 router, where a mapping
						// with a lease duration other than zero expires.
						mapping = new object[MappingArguments.Length];
						for (int i = 0; i < mapping.Length; i++)
							mapping[i] = Arg(args, MappingArguments[i]);
						mappings.Add(mapping);
						service.GetStateVariableObject("PortMappingNumberOfEntries").Value = (ushort)mappings.Count;
						break;
					case "DeletePortMapping":
						mapping = Find(args);
						if (mapping == null)
							throw new UPnPInvokeException(action, args, 714, "NoSuchEntryInArray");
						mappings.Remove(mapping);
						service.GetStateVariableObject("PortMappingNumberOfEntries").Value = (ushort)mappings.Count;
						break;
					case "GetSpecificPortMappingEntry":
						mapping = Find(args);
						if (mapping == null)
							throw new UPnPInvokeException(action, args, 714, "NoSuchEntryInArray");
						for (int i = 3; i < mapping.Length; i++)
							Set(args, MappingArguments[i], mapping[i]);
						break;
					case "GetGenericPortMappingEntry":
						ushort index = (ushort)Arg(args, "NewPortMappingIndex");
						if (index >= mappings.Count)
							throw new UPnPInvokeException(action, args, 713, "SpecifiedArrayIndexInvalid");
						mapping = (object[])mappings[index];
						for (int i = 0; i < mapping.Length; i++)
							Set(args, MappingArguments[i], mapping[i]);
						break;
					case "GetExternalIPAddress":
						Set(args, "NewExternalIPAddress", service.GetStateVariable("ExternalIPAddress"));
						break;
					case "GetStatusInfo":
						Set(args, "NewConnectionStatus", service.GetStateVariable("ConnectionStatus"));
						Set(args, "NewLastConnectionError", service.GetStateVariable("LastConnectionError"));
						Set(args, "NewUptime", (uint)(DateTime.Now - started).TotalSeconds);
						break;
					case "GetNATRSIPStatus":
						Set(args, "NewRSIPAvailable", service.GetStateVariable("RSIPAvailable"));
						Set(args, "NewNATEnabled", service.GetStateVariable("NATEnabled"));
						break;
					case "GetConnectionTypeInfo":
						Set(args, "NewConnectionType", service.GetStateVariable("ConnectionType"));
						Set(args, "NewPossibleConnectionTypes", service.GetStateVariable("PossibleConnectionTypes"));
						break;
					case "SetConnectionType":
						service.GetStateVariableObject("ConnectionType").Value = Arg(args, "NewConnectionType");
						break;
					case "RequestConnection":
						service.GetStateVariableObject("ConnectionStatus").Value = "Connected";
						break;
					case "ForceTermination":
						service.GetStateVariableObject("ConnectionStatus").Value = "Disconnected";
						break;
					default:
						throw new UPnPInvokeException(action, args, 401, "Invalid Action");
				}
				return null;
			}
		}
	}
}
