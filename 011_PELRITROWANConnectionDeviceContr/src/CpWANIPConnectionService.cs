/*
 * Wraps a UPnP service object on the control point side for WAN IP connection control. Typed
 * getters read its state variables, and the Has* properties probe which variables and actions the
 * device describes. Each action is offered two ways: as a blocking Sync_ call, and as an
 * asynchronous call whose result comes back through a private success or error sink. Outgoing enum
 * arguments become fixed strings and incoming strings become enum members. A string that matches
 * no member becomes _UNSPECIFIED_ and is kept in a per-thread table, so it can be turned back into
 * text or sent again. The constructor hooks change notifications for four evented variables and
 * Dispose unhooks them; asynchronous results go to a caller's callback when one is given,
 * otherwise to the matching OnResult event.
 */
using System;
using System.Collections;
using Intel.UPNP;
using Intel.Utilities;
namespace PELRITRO.WANConnectionDeviceControlPoint
{
	/// <remarks>
	/// Represents control point side interface for UPnP service <c>WANIPConnection</c> 
	/// version <b>1</b>.<br/>
	/// <example>
	/// Service Type Identifier: "urn:schemas-upnp-org:service:WANIPConnection:1"
	/// </example>
	/// </remarks>
	public class CpWANIPConnectionService
	{
		/// <summary>
		/// The single service every member reads from, probes or invokes on. It is set once in the
		/// constructor and never replaced by this class, so every state read, action and
		/// subscription refers to the same device service. Because it is internal, other code in
		/// the assembly can reach it directly as well as through GetUPnPService.
		/// </summary>
		internal UPnPService _S;
		public UPnPService GetUPnPService()
		{
			return(_S);
		}
		/// <summary>
		/// Holds the service type URN up to and including its final colon, with no version number.
		/// It is static and not readonly, so an assignment anywhere changes it for every instance.
		/// </summary>
		public static string SERVICE_NAME = "urn:schemas-upnp-org:service:WANIPConnection:";
		/// <summary>
		/// Maps a key of the form "&lt;thread hash&gt;:&lt;enum name&gt;" to the last raw string
		/// that matched no member of that enum. The Synchronized wrapper makes each single
		/// Hashtable call thread-safe, which matters because getters, change handlers and
		/// asynchronous sinks on any thread write into it.
		/// </summary>
		private Hashtable UnspecifiedTable = Hashtable.Synchronized(new Hashtable());
		/// <summary>
		/// In each of these enums _UNSPECIFIED_ is 0 and stands for any wire string the code does
		/// not recognise, while every other member maps one to one to a fixed string. That mapping
		/// is repeated in the ToString methods, the getters, the action argument encoders and every
		/// sink loop, so adding a member means adding a case in each of those switches.
		/// </summary>
		public enum Enum_PossibleConnectionTypes:int
		{
			_UNSPECIFIED_ = 0,
			UNCONFIGURED,
			IP_ROUTED,
			IP_BRIDGED,
		}

		public enum Enum_ConnectionStatus:int
		{
			_UNSPECIFIED_ = 0,
			UNCONFIGURED,
			CONNECTED,
			DISCONNECTED,
		}

		public enum Enum_LastConnectionError:int
		{
			_UNSPECIFIED_ = 0,
			ERROR_NONE,
			ERROR_UNKNOWN,
		}

		public enum Enum_PortMappingProtocol:int
		{
			_UNSPECIFIED_ = 0,
			TCP,
			UDP,
		}



		/// <summary>
		/// Subscribers to the PossibleConnectionTypes change event are held by this WeakEvent
		/// object rather than a delegate field. The event below forwards add and remove to Register
		/// and UnRegister, and the change sink raises it with Fire.
		/// </summary>
		private Intel.Utilities.WeakEvent OnStateVariable_PossibleConnectionTypes_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Parses the service's Version string on every read, so "1" gives 1.0. A string that is
		/// not a number makes double.Parse throw FormatException.
		/// </summary>
		public double VERSION
		{
			get
			{
				return(double.Parse(this._S.Version));
			}
		}
		public delegate void StateVariableModifiedHandler_PossibleConnectionTypes(CpWANIPConnectionService sender, Enum_PossibleConnectionTypes NewValue);
		/// <summary>
		/// Custom accessors route subscription to the WeakEvent object, so there is no
		/// compiler-generated backing field. Subscribing with += and unsubscribing with -= both go
		/// through it, and the event cannot be raised or cleared directly from outside.
		/// </summary>
		public event StateVariableModifiedHandler_PossibleConnectionTypes OnStateVariable_PossibleConnectionTypes
		{
			add
			{
				OnStateVariable_PossibleConnectionTypes_Event.Register(value);
			}
			remove
			{
				OnStateVariable_PossibleConnectionTypes_Event.UnRegister(value);
			}
		}
		/// <summary>
		/// Runs when the underlying state variable reports a change. NewValue is ignored: the value
		/// is read again through the PossibleConnectionTypes property, so subscribers receive the
		/// converted enum. An unknown string is stored as the unspecified value of the thread
		/// running this handler before Fire is called.
		/// </summary>
		protected void PossibleConnectionTypes_ModifiedSink(UPnPStateVariable Var, object NewValue)
		{
			OnStateVariable_PossibleConnectionTypes_Event.Fire(this,(Enum_PossibleConnectionTypes)PossibleConnectionTypes);
		}
		/// <summary>
		/// Holds subscribers to the ConnectionStatus change event; it is only raised if the
		/// constructor found the ConnectionStatus variable and hooked its OnModified.
		/// </summary>
		private Intel.Utilities.WeakEvent OnStateVariable_ConnectionStatus_Event = new Intel.Utilities.WeakEvent();
		public delegate void StateVariableModifiedHandler_ConnectionStatus(CpWANIPConnectionService sender, Enum_ConnectionStatus NewValue);
		public event StateVariableModifiedHandler_ConnectionStatus OnStateVariable_ConnectionStatus
		{
			add
			{
				OnStateVariable_ConnectionStatus_Event.Register(value);
			}
			remove
			{
				OnStateVariable_ConnectionStatus_Event.UnRegister(value);
			}
		}
		/// <summary>
		/// Uses the same re-read pattern for ConnectionStatus. A change to "Disconnected" reaches
		/// subscribers as Enum_ConnectionStatus.DISCONNECTED, while any string outside the three
		/// known ones arrives as _UNSPECIFIED_.
		/// </summary>
		protected void ConnectionStatus_ModifiedSink(UPnPStateVariable Var, object NewValue)
		{
			OnStateVariable_ConnectionStatus_Event.Fire(this,(Enum_ConnectionStatus)ConnectionStatus);
		}
		/// <summary>
		/// Holds subscribers to the PortMappingNumberOfEntries change event; handlers receive the
		/// count as a ushort.
		/// </summary>
		private Intel.Utilities.WeakEvent OnStateVariable_PortMappingNumberOfEntries_Event = new Intel.Utilities.WeakEvent();
		public delegate void StateVariableModifiedHandler_PortMappingNumberOfEntries(CpWANIPConnectionService sender, ushort NewValue);
		public event StateVariableModifiedHandler_PortMappingNumberOfEntries OnStateVariable_PortMappingNumberOfEntries
		{
			add
			{
				OnStateVariable_PortMappingNumberOfEntries_Event.Register(value);
			}
			remove
			{
				OnStateVariable_PortMappingNumberOfEntries_Event.UnRegister(value);
			}
		}
		/// <summary>
		/// Reads the count back through the PortMappingNumberOfEntries getter, whose unboxing cast
		/// needs the stored value to be a boxed ushort. Any other stored type makes that cast throw
		/// InvalidCastException inside this handler.
		/// </summary>
		protected void PortMappingNumberOfEntries_ModifiedSink(UPnPStateVariable Var, object NewValue)
		{
			OnStateVariable_PortMappingNumberOfEntries_Event.Fire(this,(ushort)PortMappingNumberOfEntries);
		}
		/// <summary>
		/// Holds subscribers to ExternalIPAddress changes; handlers receive the raw string.
		/// </summary>
		private Intel.Utilities.WeakEvent OnStateVariable_ExternalIPAddress_Event = new Intel.Utilities.WeakEvent();
		public delegate void StateVariableModifiedHandler_ExternalIPAddress(CpWANIPConnectionService sender, string NewValue);
		public event StateVariableModifiedHandler_ExternalIPAddress OnStateVariable_ExternalIPAddress
		{
			add
			{
				OnStateVariable_ExternalIPAddress_Event.Register(value);
			}
			remove
			{
				OnStateVariable_ExternalIPAddress_Event.UnRegister(value);
			}
		}
		/// <summary>
		/// Forwards the current ExternalIPAddress string unchanged. Unlike the enum variables,
		/// there is no mapping and no unspecified-value bookkeeping.
		/// </summary>
		protected void ExternalIPAddress_ModifiedSink(UPnPStateVariable Var, object NewValue)
		{
			OnStateVariable_ExternalIPAddress_Event.Fire(this,(string)ExternalIPAddress);
		}

		/// <remarks>
		/// Delegate for subscription of the service. 
		/// </remarks>
		public delegate void SubscribeHandler(CpWANIPConnectionService sender, bool Success);
		/// <summary>
		/// A plain event raised from _subscribe_sink with the service's success flag. Dispose sets
		/// it to null, which drops every subscriber at once.
		/// </summary>
		public event SubscribeHandler OnSubscribe;


		/// <summary>
		/// Hooks the service's subscribe result and the OnModified notifications of the four
		/// variables this class raises change events for. Each hook is added only when the variable
		/// exists, because the HasStateVariable checks compare GetStateVariableObject's result with
		/// null, and adding a handler through a null object would throw NullReferenceException.
		/// </summary>
		public CpWANIPConnectionService(UPnPService s)
		{
			_S = s;
			_S.OnSubscribe += new Intel.UPNP.UPnPService.UPnPEventSubscribeHandler(_subscribe_sink);
			if(HasStateVariable_PossibleConnectionTypes==true)
			{
				_S.GetStateVariableObject("PossibleConnectionTypes").OnModified += new UPnPStateVariable.ModifiedHandler(this.PossibleConnectionTypes_ModifiedSink);
			}
			if(HasStateVariable_ConnectionStatus==true)
			{
				_S.GetStateVariableObject("ConnectionStatus").OnModified += new UPnPStateVariable.ModifiedHandler(this.ConnectionStatus_ModifiedSink);
			}
			if(HasStateVariable_PortMappingNumberOfEntries==true)
			{
				_S.GetStateVariableObject("PortMappingNumberOfEntries").OnModified += new UPnPStateVariable.ModifiedHandler(this.PortMappingNumberOfEntries_ModifiedSink);
			}
			if(HasStateVariable_ExternalIPAddress==true)
			{
				_S.GetStateVariableObject("ExternalIPAddress").OnModified += new UPnPStateVariable.ModifiedHandler(this.ExternalIPAddress_ModifiedSink);
			}
		}
		/// <summary>
		/// Undoes the constructor's hooks with the same existence checks. Removing a freshly
		/// created delegate works because delegate equality compares target and method, so each new
		/// handler matches the one added earlier for this instance. Subscribers registered on the
		/// WeakEvent-backed change and result events are not touched here.
		/// </summary>
		public void Dispose()
		{
			_S.OnSubscribe -= new Intel.UPNP.UPnPService.UPnPEventSubscribeHandler(_subscribe_sink);
			OnSubscribe = null;
			if(HasStateVariable_PossibleConnectionTypes==true)
			{
				_S.GetStateVariableObject("PossibleConnectionTypes").OnModified -= new UPnPStateVariable.ModifiedHandler(this.PossibleConnectionTypes_ModifiedSink);
			}
			if(HasStateVariable_ConnectionStatus==true)
			{
				_S.GetStateVariableObject("ConnectionStatus").OnModified -= new UPnPStateVariable.ModifiedHandler(this.ConnectionStatus_ModifiedSink);
			}
			if(HasStateVariable_PortMappingNumberOfEntries==true)
			{
				_S.GetStateVariableObject("PortMappingNumberOfEntries").OnModified -= new UPnPStateVariable.ModifiedHandler(this.PortMappingNumberOfEntries_ModifiedSink);
			}
			if(HasStateVariable_ExternalIPAddress==true)
			{
				_S.GetStateVariableObject("ExternalIPAddress").OnModified -= new UPnPStateVariable.ModifiedHandler(this.ExternalIPAddress_ModifiedSink);
			}
		}
		/// <summary>
		/// Asks the service to subscribe with the given timeout and a null second argument. The
		/// outcome arrives later through the service's OnSubscribe, which the constructor routed to
		/// _subscribe_sink.
		/// </summary>
		public void _subscribe(int Timeout)
		{
			_S.Subscribe(Timeout,null);
		}
		/// <summary>
		/// Re-raises the subscribe outcome with this wrapper, not the raw service, as sender, so
		/// handlers can use the typed members directly.
		/// </summary>
		protected void _subscribe_sink(UPnPService sender, bool OK)
		{
			// An event with no subscribers is null, so invoking it without this check would throw
			// NullReferenceException.
			if(OnSubscribe!=null)
			{
				OnSubscribe(this,OK);
			}
		}

		/// <summary>
		/// Stores val under a key made of the current thread's hash code, a colon and the enum
		/// name. For example, a thread hash of 12 and "Enum_ConnectionStatus" give
		/// "12:Enum_ConnectionStatus". A later value for the same thread and enum overwrites the
		/// earlier one, so only the most recent unknown string survives.
		/// </summary>
		public void SetUnspecifiedValue(string EnumType,string val)
		{
			// Keying by thread keeps one caller's unknown value from being read by code running on
			// another thread at the same time.
			string key = System.Threading.Thread.CurrentThread.GetHashCode().ToString() + ":" + EnumType;
			UnspecifiedTable[key] = val;
		}
		/// <summary>
		/// Looks up the string stored for the current thread and this enum name. A value saved on a
		/// different thread is invisible here, and nothing stored gives the empty string. A stored
		/// null, which the getters save when the service returns no value, makes ContainsKey true
		/// and null is returned.
		/// </summary>
		public string GetUnspecifiedValue(string EnumType)
		{
			string key = System.Threading.Thread.CurrentThread.GetHashCode().ToString() + ":" + EnumType;
			if(UnspecifiedTable.ContainsKey(key)==false){return("");}
			string ret = (string)UnspecifiedTable[key];
			return(ret);
		}


		/// <summary>
		/// Returns the allowed-value list that the service's ConnectionStatus variable object
		/// carries. There is no existence check, so if the variable is absent the null object makes
		/// this throw NullReferenceException; test HasStateVariable_ConnectionStatus first.
		/// </summary>
		public string[] Values_ConnectionStatus
		{
			get
			{
				Intel.UPNP.UPnPStateVariable s = _S.GetStateVariableObject("ConnectionStatus");
				return(s.AllowedStringValues);
			}
		}
		/// <summary>
		/// The inverse of the ConnectionStatus getter: it maps each member back to the exact string
		/// the device uses. _UNSPECIFIED_ returns the unknown string last stored on this thread, or
		/// "" if none. A number cast to the enum that matches no member hits no case and also
		/// yields "".
		/// </summary>
		public string Enum_ConnectionStatus_ToString(Enum_ConnectionStatus en)
		{
			string val = "";
			switch(en)
			{
				case Enum_ConnectionStatus.UNCONFIGURED:
					val = "Unconfigured";
					break;
				case Enum_ConnectionStatus.CONNECTED:
					val = "Connected";
					break;
				case Enum_ConnectionStatus.DISCONNECTED:
					val = "Disconnected";
					break;
				case Enum_ConnectionStatus._UNSPECIFIED_:
					val = GetUnspecifiedValue("Enum_ConnectionStatus");
					break;
			}
			return(val);
		}
		/// <summary>
		/// Fetches the current string on each read and maps it with exact, case-sensitive matching,
		/// so "connected" does not become CONNECTED. Any other string, or null, gives _UNSPECIFIED_
		/// and is stored for this thread, so even a read changes the shared table.
		/// </summary>
		public Enum_ConnectionStatus ConnectionStatus
		{
			get
			{
				Enum_ConnectionStatus RetVal = Enum_ConnectionStatus._UNSPECIFIED_;
				string val;
				val=(string)_S.GetStateVariable("ConnectionStatus");

				switch(val)
				{
					case "Unconfigured":
						RetVal = Enum_ConnectionStatus.UNCONFIGURED;
						break;
					case "Connected":
						RetVal = Enum_ConnectionStatus.CONNECTED;
						break;
					case "Disconnected":
						RetVal = Enum_ConnectionStatus.DISCONNECTED;
						break;
					// Saving the raw text here lets Enum_ConnectionStatus_ToString(_UNSPECIFIED_),
					// called afterwards on the same thread, return what the device actually
					// reported.
					default:
						RetVal = Enum_ConnectionStatus._UNSPECIFIED_;
						SetUnspecifiedValue("Enum_ConnectionStatus",val);
						break;
				}
				return(RetVal);
			}
		
		}
		/// <summary>
		/// Like Values_ConnectionStatus, this needs the LastConnectionError variable to exist, or
		/// the null object throws.
		/// </summary>
		public string[] Values_LastConnectionError
		{
			get
			{
				Intel.UPNP.UPnPStateVariable s = _S.GetStateVariableObject("LastConnectionError");
				return(s.AllowedStringValues);
			}
		}
		/// <summary>
		/// Only ERROR_NONE and ERROR_UNKNOWN have fixed strings, and those equal the member names.
		/// Every other error text the device sends is carried as _UNSPECIFIED_ plus the stored raw
		/// string.
		/// </summary>
		public string Enum_LastConnectionError_ToString(Enum_LastConnectionError en)
		{
			string val = "";
			switch(en)
			{
				case Enum_LastConnectionError.ERROR_NONE:
					val = "ERROR_NONE";
					break;
				case Enum_LastConnectionError.ERROR_UNKNOWN:
					val = "ERROR_UNKNOWN";
					break;
				case Enum_LastConnectionError._UNSPECIFIED_:
					val = GetUnspecifiedValue("Enum_LastConnectionError");
					break;
			}
			return(val);
		}
		/// <summary>
		/// If the device reports an error string other than the two known ones, this returns
		/// _UNSPECIFIED_ and saves that string under "&lt;thread hash&gt;:Enum_LastConnectionError"
		/// for later retrieval.
		/// </summary>
		public Enum_LastConnectionError LastConnectionError
		{
			get
			{
				Enum_LastConnectionError RetVal = Enum_LastConnectionError._UNSPECIFIED_;
				string val;
				val=(string)_S.GetStateVariable("LastConnectionError");

				switch(val)
				{
					case "ERROR_NONE":
						RetVal = Enum_LastConnectionError.ERROR_NONE;
						break;
					case "ERROR_UNKNOWN":
						RetVal = Enum_LastConnectionError.ERROR_UNKNOWN;
						break;
					default:
						RetVal = Enum_LastConnectionError._UNSPECIFIED_;
						SetUnspecifiedValue("Enum_LastConnectionError",val);
						break;
				}
				return(RetVal);
			}
		
		}
		/// <summary>
		/// Needs the PossibleConnectionTypes variable to exist;
		/// HasStateVariable_PossibleConnectionTypes tells whether it does.
		/// </summary>
		public string[] Values_PossibleConnectionTypes
		{
			get
			{
				Intel.UPNP.UPnPStateVariable s = _S.GetStateVariableObject("PossibleConnectionTypes");
				return(s.AllowedStringValues);
			}
		}
		/// <summary>
		/// Member names and wire strings differ here: IP_ROUTED maps to "IP_Routed" and IP_BRIDGED
		/// to "IP_Bridged". Enum.ToString on a member therefore would not give the device's string;
		/// use this method.
		/// </summary>
		public string Enum_PossibleConnectionTypes_ToString(Enum_PossibleConnectionTypes en)
		{
			string val = "";
			switch(en)
			{
				case Enum_PossibleConnectionTypes.UNCONFIGURED:
					val = "Unconfigured";
					break;
				case Enum_PossibleConnectionTypes.IP_ROUTED:
					val = "IP_Routed";
					break;
				case Enum_PossibleConnectionTypes.IP_BRIDGED:
					val = "IP_Bridged";
					break;
				case Enum_PossibleConnectionTypes._UNSPECIFIED_:
					val = GetUnspecifiedValue("Enum_PossibleConnectionTypes");
					break;
			}
			return(val);
		}
		/// <summary>
		/// Maps the three exact strings and turns anything else into _UNSPECIFIED_, keeping the raw
		/// text for this thread. The PossibleConnectionTypes change sink reads through this getter,
		/// so its subscribers see the same mapping and the same side effect.
		/// </summary>
		public Enum_PossibleConnectionTypes PossibleConnectionTypes
		{
			get
			{
				Enum_PossibleConnectionTypes RetVal = Enum_PossibleConnectionTypes._UNSPECIFIED_;
				string val;
				val=(string)_S.GetStateVariable("PossibleConnectionTypes");

				switch(val)
				{
					case "Unconfigured":
						RetVal = Enum_PossibleConnectionTypes.UNCONFIGURED;
						break;
					case "IP_Routed":
						RetVal = Enum_PossibleConnectionTypes.IP_ROUTED;
						break;
					case "IP_Bridged":
						RetVal = Enum_PossibleConnectionTypes.IP_BRIDGED;
						break;
					default:
						RetVal = Enum_PossibleConnectionTypes._UNSPECIFIED_;
						SetUnspecifiedValue("Enum_PossibleConnectionTypes",val);
						break;
				}
				return(RetVal);
			}
		
		}

		/// <summary>
		/// Reads the allowed protocol strings from the PortMappingProtocol variable object, which
		/// must exist.
		/// </summary>
		public string[] Values_PortMappingProtocol
		{
			get
			{
				Intel.UPNP.UPnPStateVariable s = _S.GetStateVariableObject("PortMappingProtocol");
				return(s.AllowedStringValues);
			}
		}
		/// <summary>
		/// The "TCP" and "UDP" strings here must stay identical to the ones used inline to encode
		/// and decode NewProtocol in AddPortMapping, DeletePortMapping and the port-mapping queries
		/// below.
		/// </summary>
		public string Enum_PortMappingProtocol_ToString(Enum_PortMappingProtocol en)
		{
			string val = "";
			switch(en)
			{
				case Enum_PortMappingProtocol.TCP:
					val = "TCP";
					break;
				case Enum_PortMappingProtocol.UDP:
					val = "UDP";
					break;
				case Enum_PortMappingProtocol._UNSPECIFIED_:
					val = GetUnspecifiedValue("Enum_PortMappingProtocol");
					break;
			}
			return(val);
		}
		/// <summary>
		/// Decodes the protocol variable the same way the action sinks decode NewProtocol. An
		/// unknown or null value becomes _UNSPECIFIED_ and is stored under "&lt;thread
		/// hash&gt;:Enum_PortMappingProtocol".
		/// </summary>
		public Enum_PortMappingProtocol PortMappingProtocol
		{
			get
			{
				Enum_PortMappingProtocol RetVal = Enum_PortMappingProtocol._UNSPECIFIED_;
				string val;
				val=(string)_S.GetStateVariable("PortMappingProtocol");

				switch(val)
				{
					case "TCP":
						RetVal = Enum_PortMappingProtocol.TCP;
						break;
					case "UDP":
						RetVal = Enum_PortMappingProtocol.UDP;
						break;
					default:
						RetVal = Enum_PortMappingProtocol._UNSPECIFIED_;
						SetUnspecifiedValue("Enum_PortMappingProtocol",val);
						break;
				}
				return(RetVal);
			}
		
		}
		/// <summary>
		/// These plain getters read the variable's current value from the service and unbox it. An
		/// unboxing cast succeeds only when the boxed object is exactly that type, so a value held
		/// as a string throws InvalidCastException and a null throws NullReferenceException.
		/// </summary>
		public bool PortMappingEnabled
		{
			get
			{
				return((bool)_S.GetStateVariable("PortMappingEnabled"));
			}
		}
		 
		/// <summary>
		/// Reference-type getters like this one pass a null value through instead of throwing.
		/// </summary>
		public string PortMappingDescription
		{
			get
			{
				return((string)_S.GetStateVariable("PortMappingDescription"));
			}
		}
		 
		/// <summary>
		/// The value must come back boxed as ushort. One stored as an int fails the cast, even when
		/// it is below 65536.
		/// </summary>
		public ushort InternalPort
		{
			get
			{
				return((ushort)_S.GetStateVariable("InternalPort"));
			}
		}
		 
		/// <summary>
		/// Returned as stored text, with no parsing or validation.
		/// </summary>
		public string InternalClient
		{
			get
			{
				return((string)_S.GetStateVariable("InternalClient"));
			}
		}
		 
		/// <summary>
		/// Returned as raw text with no enum mapping and no unspecified-value bookkeeping. This is
		/// also the value GetConnectionTypeInfo returns and SetConnectionType sends as
		/// NewConnectionType.
		/// </summary>
		public string ConnectionType
		{
			get
			{
				return((string)_S.GetStateVariable("ConnectionType"));
			}
		}
		 
		/// <summary>
		/// Unboxed as bool, so the stored value must be a boxed bool.
		/// </summary>
		public bool NATEnabled
		{
			get
			{
				return((bool)_S.GetStateVariable("NATEnabled"));
			}
		}
		 
		/// <summary>
		/// The PortMappingNumberOfEntries change sink calls this getter to obtain the value it
		/// fires.
		/// </summary>
		public ushort PortMappingNumberOfEntries
		{
			get
			{
				return((ushort)_S.GetStateVariable("PortMappingNumberOfEntries"));
			}
		}
		 
		/// <summary>
		/// Unboxed as bool; the same value GetNATRSIPStatus returns as NewRSIPAvailable.
		/// </summary>
		public bool RSIPAvailable
		{
			get
			{
				return((bool)_S.GetStateVariable("RSIPAvailable"));
			}
		}
		 
		/// <summary>
		/// The ExternalIPAddress change sink reads through this getter, so a null value reaches its
		/// subscribers as null.
		/// </summary>
		public string ExternalIPAddress
		{
			get
			{
				return((string)_S.GetStateVariable("ExternalIPAddress"));
			}
		}
		 
		/// <summary>
		/// Unboxed as ushort, matching the NewExternalPort argument type of the port-mapping
		/// actions.
		/// </summary>
		public ushort ExternalPort
		{
			get
			{
				return((ushort)_S.GetStateVariable("ExternalPort"));
			}
		}
		 
		/// <summary>
		/// Returned as stored text, possibly null.
		/// </summary>
		public string RemoteHost
		{
			get
			{
				return((string)_S.GetStateVariable("RemoteHost"));
			}
		}
		 
		/// <summary>
		/// Lease duration here and Uptime below are unboxed as uint, so the service must supply
		/// boxed uint values; a boxed int or long fails the cast.
		/// </summary>
		public uint PortMappingLeaseDuration
		{
			get
			{
				return((uint)_S.GetStateVariable("PortMappingLeaseDuration"));
			}
		}
		 
		/// <summary>
		/// The same value GetStatusInfo returns as NewUptime, unboxed as uint.
		/// </summary>
		public uint Uptime
		{
			get
			{
				return((uint)_S.GetStateVariable("Uptime"));
			}
		}
		/// <summary>
		/// Each HasStateVariable property asks the service for the named variable object and
		/// reports whether one came back. The constructor and Dispose use four of them to decide
		/// which change notifications to hook and unhook. Callers should check them before the
		/// Values_ properties, which do not check.
		/// </summary>
		public bool HasStateVariable_PossibleConnectionTypes
		{
			get
			{
				if(_S.GetStateVariableObject("PossibleConnectionTypes")==null){return(false);}
				return(true);
			}
		}
		/// <summary>
		/// Each check performs a fresh lookup, so the answer reflects the service's current
		/// description every time it is read.
		/// </summary>
		public bool HasStateVariable_PortMappingEnabled
		{
			get
			{
				if(_S.GetStateVariableObject("PortMappingEnabled")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_LastConnectionError
		{
			get
			{
				if(_S.GetStateVariableObject("LastConnectionError")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_PortMappingDescription
		{
			get
			{
				if(_S.GetStateVariableObject("PortMappingDescription")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_InternalPort
		{
			get
			{
				if(_S.GetStateVariableObject("InternalPort")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_InternalClient
		{
			get
			{
				if(_S.GetStateVariableObject("InternalClient")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_ConnectionType
		{
			get
			{
				if(_S.GetStateVariableObject("ConnectionType")==null){return(false);}
				return(true);
			}
		}
		/// <summary>
		/// The constructor and Dispose read this to decide whether the ConnectionStatus change hook
		/// is added and removed.
		/// </summary>
		public bool HasStateVariable_ConnectionStatus
		{
			get
			{
				if(_S.GetStateVariableObject("ConnectionStatus")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_NATEnabled
		{
			get
			{
				if(_S.GetStateVariableObject("NATEnabled")==null){return(false);}
				return(true);
			}
		}
		/// <summary>
		/// Guards the PortMappingNumberOfEntries change hook in the constructor and in Dispose.
		/// </summary>
		public bool HasStateVariable_PortMappingNumberOfEntries
		{
			get
			{
				if(_S.GetStateVariableObject("PortMappingNumberOfEntries")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_PortMappingProtocol
		{
			get
			{
				if(_S.GetStateVariableObject("PortMappingProtocol")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_RSIPAvailable
		{
			get
			{
				if(_S.GetStateVariableObject("RSIPAvailable")==null){return(false);}
				return(true);
			}
		}
		/// <summary>
		/// Guards the ExternalIPAddress change hook in the constructor and in Dispose.
		/// </summary>
		public bool HasStateVariable_ExternalIPAddress
		{
			get
			{
				if(_S.GetStateVariableObject("ExternalIPAddress")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_ExternalPort
		{
			get
			{
				if(_S.GetStateVariableObject("ExternalPort")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_RemoteHost
		{
			get
			{
				if(_S.GetStateVariableObject("RemoteHost")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_PortMappingLeaseDuration
		{
			get
			{
				if(_S.GetStateVariableObject("PortMappingLeaseDuration")==null){return(false);}
				return(true);
			}
		}
		public bool HasStateVariable_Uptime
		{
			get
			{
				if(_S.GetStateVariableObject("Uptime")==null){return(false);}
				return(true);
			}
		}
		/// <summary>
		/// The HasAction properties work the same way against the service's actions through
		/// GetAction. The action methods below do not check, so calling one the device lacks leaves
		/// the result to the service's invoke methods; test the matching HasAction first.
		/// </summary>
		public bool HasAction_AddPortMapping
		{
			get
			{
				if(_S.GetAction("AddPortMapping")==null){return(false);}
				return(true);
			}
		}
		public bool HasAction_GetNATRSIPStatus
		{
			get
			{
				if(_S.GetAction("GetNATRSIPStatus")==null){return(false);}
				return(true);
			}
		}
		public bool HasAction_GetConnectionTypeInfo
		{
			get
			{
				if(_S.GetAction("GetConnectionTypeInfo")==null){return(false);}
				return(true);
			}
		}
		/// <summary>
		/// RequestConnection and ForceTermination carry no arguments, so this check is the only way
		/// to learn in advance whether the device describes the action.
		/// </summary>
		public bool HasAction_RequestConnection
		{
			get
			{
				if(_S.GetAction("RequestConnection")==null){return(false);}
				return(true);
			}
		}
		public bool HasAction_ForceTermination
		{
			get
			{
				if(_S.GetAction("ForceTermination")==null){return(false);}
				return(true);
			}
		}
		/// <summary>
		/// Worth checking before DeletePortMapping, which sends its arguments without testing for
		/// the action.
		/// </summary>
		public bool HasAction_DeletePortMapping
		{
			get
			{
				if(_S.GetAction("DeletePortMapping")==null){return(false);}
				return(true);
			}
		}
		public bool HasAction_SetConnectionType
		{
			get
			{
				if(_S.GetAction("SetConnectionType")==null){return(false);}
				return(true);
			}
		}
		public bool HasAction_GetExternalIPAddress
		{
			get
			{
				if(_S.GetAction("GetExternalIPAddress")==null){return(false);}
				return(true);
			}
		}
		public bool HasAction_GetStatusInfo
		{
			get
			{
				if(_S.GetAction("GetStatusInfo")==null){return(false);}
				return(true);
			}
		}
		public bool HasAction_GetGenericPortMappingEntry
		{
			get
			{
				if(_S.GetAction("GetGenericPortMappingEntry")==null){return(false);}
				return(true);
			}
		}
		/// <summary>
		/// Checks for the lookup of a single mapping by remote host, external port and protocol.
		/// </summary>
		public bool HasAction_GetSpecificPortMappingEntry
		{
			get
			{
				if(_S.GetAction("GetSpecificPortMappingEntry")==null){return(false);}
				return(true);
			}
		}

		/// <summary>
		/// Builds the eight input arguments in a fixed order, each cast to the type the action
		/// declares, then blocks in InvokeSync until the service returns.
		/// </summary>
		public void Sync_AddPortMapping(string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, ushort NewInternalPort, string NewInternalClient, bool NewEnabled, string NewPortMappingDescription, uint NewLeaseDuration)
		{
			// AddPortMapping UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[8];
			Args[0] = new UPnPArgument("NewRemoteHost", (string)NewRemoteHost);
			Args[1] = new UPnPArgument("NewExternalPort", (ushort)NewExternalPort);
			// TCP and UDP become their fixed strings. _UNSPECIFIED_, or any number outside the
			// enum, sends the raw string last stored on this thread for Enum_PortMappingProtocol,
			// or "" if there is none. So after PortMappingProtocol returned _UNSPECIFIED_ for some
			// unknown text on this thread, passing _UNSPECIFIED_ here resends that same text.
			switch (NewProtocol)
			{
				case Enum_PortMappingProtocol.TCP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"TCP");
					break;
				case Enum_PortMappingProtocol.UDP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"UDP");
					break;
				default:
					Args[2] = new UPnPArgument("NewProtocol", (string)GetUnspecifiedValue("Enum_PortMappingProtocol"));
					break;
			}
			Args[3] = new UPnPArgument("NewInternalPort", (ushort)NewInternalPort);
			Args[4] = new UPnPArgument("NewInternalClient", (string)NewInternalClient);
			Args[5] = new UPnPArgument("NewEnabled", (bool)NewEnabled);
			Args[6] = new UPnPArgument("NewPortMappingDescription", (string)NewPortMappingDescription);
			Args[7] = new UPnPArgument("NewLeaseDuration", (uint)NewLeaseDuration);
			// Runs the action and waits for it before the array is inspected; every step after
			// this reads values left in Args.
			_S.InvokeSync("AddPortMapping", Args);
			// Matches arguments by name and turns the NewProtocol string back into the enum, so
			// later unboxing of slot 2 as Enum_PortMappingProtocol succeeds. Without this step
			// that cast would meet a string and throw.
			for (int MozartTemp2535836=0;MozartTemp2535836<Args.Length;++MozartTemp2535836)
			{
				switch(Args[MozartTemp2535836].Name)
				{
					case "NewProtocol":
						switch((string)Args[MozartTemp2535836].DataValue)
						{
							case "TCP":
								Args[MozartTemp2535836].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[MozartTemp2535836].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								// The unknown text is saved for this thread before its slot is
								// overwritten with _UNSPECIFIED_, so it can still be recovered
								// through Enum_PortMappingProtocol_ToString.
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[MozartTemp2535836].DataValue);
								Args[MozartTemp2535836].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			NewRemoteHost = (string)Args[0].DataValue;
			NewExternalPort = (ushort)Args[1].DataValue;
			NewProtocol = (Enum_PortMappingProtocol)Args[2].DataValue;
			NewInternalPort = (ushort)Args[3].DataValue;
			NewInternalClient = (string)Args[4].DataValue;
			NewEnabled = (bool)Args[5].DataValue;
			NewPortMappingDescription = (string)Args[6].DataValue;
			NewLeaseDuration = (uint)Args[7].DataValue;
		}
		/// <summary>
		/// Starts the action with no tag and no callback, so the result reaches only subscribers of
		/// the OnResult_AddPortMapping event.
		/// </summary>
		public void AddPortMapping(string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, ushort NewInternalPort, string NewInternalClient, bool NewEnabled, string NewPortMappingDescription, uint NewLeaseDuration)
		{
			AddPortMapping(NewRemoteHost, NewExternalPort, NewProtocol, NewInternalPort, NewInternalClient, NewEnabled, NewPortMappingDescription, NewLeaseDuration, null, null);
		}
		/// <remarks>
		/// AddPortMapping UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, [Out] string <b>NewRemoteHost</b>, [Out] ushort <b>NewExternalPort</b>, [Out] Enum_PortMappingProtocol <b>NewProtocol</b>, [Out] ushort <b>NewInternalPort</b>, [Out] string <b>NewInternalClient</b>, [Out] bool <b>NewEnabled</b>, [Out] string <b>NewPortMappingDescription</b>, [Out] uint <b>NewLeaseDuration</b>, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="NewRemoteHost">::AddPortMappingRemoteHost</param>
		/// <param name="NewExternalPort">::AddPortMappingExternalPort</param>
		/// <param name="NewProtocol">::AddPortMappingProtocol</param>
		/// <param name="NewInternalPort">::AddPortMappingInternalPort</param>
		/// <param name="NewInternalClient">::AddPortMappingInternalClient</param>
		/// <param name="NewEnabled">::AddPortMappingEnabled</param>
		/// <param name="NewPortMappingDescription">::AddPortMappingDescription</param>
		/// <param name="NewLeaseDuration">::AddPortMappingLeaseDuration</param>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void AddPortMapping(string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, ushort NewInternalPort, string NewInternalClient, bool NewEnabled, string NewPortMappingDescription, uint NewLeaseDuration, object _Tag, Delegate_OnResult_AddPortMapping _Callback)
		{
			// Builds the arguments exactly as Sync_AddPortMapping does; the protocol encoding
			// below also reads this thread's stored unspecified value.
			UPnPArgument[] Args = new UPnPArgument[8];
			Args[0] = new UPnPArgument("NewRemoteHost", (string)NewRemoteHost);
			Args[1] = new UPnPArgument("NewExternalPort", (ushort)NewExternalPort);
			switch (NewProtocol)
			{
				case Enum_PortMappingProtocol.TCP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"TCP");
					break;
				case Enum_PortMappingProtocol.UDP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"UDP");
					break;
				default:
					// The stored value is read on the calling thread, before the asynchronous
					// invoke starts.
					Args[2] = new UPnPArgument("NewProtocol", (string)GetUnspecifiedValue("Enum_PortMappingProtocol"));
					break;
			}
			Args[3] = new UPnPArgument("NewInternalPort", (ushort)NewInternalPort);
			Args[4] = new UPnPArgument("NewInternalClient", (string)NewInternalClient);
			Args[5] = new UPnPArgument("NewEnabled", (bool)NewEnabled);
			Args[6] = new UPnPArgument("NewPortMappingDescription", (string)NewPortMappingDescription);
			Args[7] = new UPnPArgument("NewLeaseDuration", (uint)NewLeaseDuration);
			// The array {_Tag, _Callback} is handed to InvokeAsync as the state object, and both
			// sinks rely on index 0 being the tag and index 1 the callback. Success is routed to
			// Sink_AddPortMapping and failure to Error_Sink_AddPortMapping, which report through
			// one delegate shape; a handler tells them apart by whether e is null.
			_S.InvokeAsync("AddPortMapping", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_AddPortMapping), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_AddPortMapping));
		}
		/// <summary>
		/// Converts NewProtocol in place first, because the delegate call below unboxes Args[2] as
		/// Enum_PortMappingProtocol. It then passes every argument, with a null exception, to
		/// exactly one receiver: the callback at index 1 of the tag array, or the event when no
		/// callback was given.
		/// </summary>
		private void Sink_AddPortMapping(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			for (int i=0;i<Args.Length;++i)
			{
				switch(Args[i].Name)
				{
					case "NewProtocol":
						switch((string)Args[i].DataValue)
						{
							case "TCP":
								Args[i].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[i].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			// _Tag here is the two-element array built by AddPortMapping, not the caller's tag.
			// The caller's tag is TagArray[0] and is passed on unchanged.
			object[] TagArray = (object[])_Tag;
			// When a callback was supplied, the OnResult_AddPortMapping event is not raised for
			// this result at all.
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_AddPortMapping)TagArray[1])(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, (ushort)Args[3].DataValue, (string)Args[4].DataValue, (bool)Args[5].DataValue, (string)Args[6].DataValue, (uint)Args[7].DataValue, null, TagArray[0]);
			}
			else
			{
				// Reached only for calls started without a callback, such as the eight-parameter
				// AddPortMapping overload.
				OnResult_AddPortMapping_Event.Fire(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, (ushort)Args[3].DataValue, (string)Args[4].DataValue, (bool)Args[5].DataValue, (string)Args[6].DataValue, (uint)Args[7].DataValue, null, TagArray[0]);
			}
		}
		/// <summary>
		/// Runs the same protocol conversion as the success sink, then reports the values held in
		/// Args together with e. It uses the same callback-or-event choice as the success sink.
		/// </summary>
		private void Error_Sink_AddPortMapping(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			for (int i=0;i<Args.Length;++i)
			{
				switch(Args[i].Name)
				{
					case "NewProtocol":
						switch((string)Args[i].DataValue)
						{
							case "TCP":
								Args[i].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[i].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			// The tag array is unpacked the same way on failure, so the caller's tag still reaches
			// the handler.
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_AddPortMapping)TagArray[1])(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, (ushort)Args[3].DataValue, (string)Args[4].DataValue, (bool)Args[5].DataValue, (string)Args[6].DataValue, (uint)Args[7].DataValue, e, TagArray[0]);
			}
			else
			{
				OnResult_AddPortMapping_Event.Fire(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, (ushort)Args[3].DataValue, (string)Args[4].DataValue, (bool)Args[5].DataValue, (string)Args[6].DataValue, (uint)Args[7].DataValue, e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_AddPortMapping</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_AddPortMapping(CpWANIPConnectionService sender, string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, ushort NewInternalPort, string NewInternalClient, bool NewEnabled, string NewPortMappingDescription, uint NewLeaseDuration, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Backs OnResult_AddPortMapping. Its subscribers see only asynchronous calls started
		/// without a callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_AddPortMapping_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>AddPortMapping</b>. 
		/// </summary>
		public event Delegate_OnResult_AddPortMapping OnResult_AddPortMapping
		{
			add
			{
				OnResult_AddPortMapping_Event.Register(value);
			}
			remove
			{
				OnResult_AddPortMapping_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// Both arguments are output-only, so they start as empty-string placeholders. After
		/// InvokeSync they are unboxed as bool, which works only if the service has replaced each
		/// placeholder with a boxed bool; a placeholder still holding a string would make the cast
		/// throw InvalidCastException.
		/// </summary>
		public void Sync_GetNATRSIPStatus(out bool NewRSIPAvailable, out bool NewNATEnabled)
		{
			// GetNATRSIPStatus UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[2];
			Args[0] = new UPnPArgument("NewRSIPAvailable", "");
			Args[1] = new UPnPArgument("NewNATEnabled", "");
			_S.InvokeSync("GetNATRSIPStatus", Args);
			NewRSIPAvailable = (bool)Args[0].DataValue;
			NewNATEnabled = (bool)Args[1].DataValue;
		}
		public void GetNATRSIPStatus()
		{
			// With no tag and no callback, the result is delivered only through
			// OnResult_GetNATRSIPStatus.
			GetNATRSIPStatus(null, null);
		}
		/// <remarks>
		/// GetNATRSIPStatus UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, [Out] bool <b>NewRSIPAvailable</b>, [Out] bool <b>NewNATEnabled</b>, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void GetNATRSIPStatus(object _Tag, Delegate_OnResult_GetNATRSIPStatus _Callback)
		{
			UPnPArgument[] Args = new UPnPArgument[2];
			Args[0] = new UPnPArgument("NewRSIPAvailable", "");
			Args[1] = new UPnPArgument("NewNATEnabled", "");
			// The success sink unboxes slots 0 and 1 as bool, so the service's reply must leave
			// boxed bools in this array.
			_S.InvokeAsync("GetNATRSIPStatus", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_GetNATRSIPStatus), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_GetNATRSIPStatus));
		}
		/// <summary>
		/// No enum conversion is needed because both outputs are booleans. TagArray[1] decides
		/// between the callback and the event, as in the other sinks.
		/// </summary>
		private void Sink_GetNATRSIPStatus(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetNATRSIPStatus)TagArray[1])(this, (bool)Args[0].DataValue, (bool)Args[1].DataValue, null, TagArray[0]);
			}
			else
			{
				OnResult_GetNATRSIPStatus_Event.Fire(this, (bool)Args[0].DataValue, (bool)Args[1].DataValue, null, TagArray[0]);
			}
		}
		/// <summary>
		/// On failure the booleans are not read from Args. Each one is produced by
		/// UPnPService.CreateObjectInstance for typeof(bool), and e carries the failure.
		/// </summary>
		private void Error_Sink_GetNATRSIPStatus(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetNATRSIPStatus)TagArray[1])(this, (bool)UPnPService.CreateObjectInstance(typeof(bool),null), (bool)UPnPService.CreateObjectInstance(typeof(bool),null), e, TagArray[0]);
			}
			else
			{
				OnResult_GetNATRSIPStatus_Event.Fire(this, (bool)UPnPService.CreateObjectInstance(typeof(bool),null), (bool)UPnPService.CreateObjectInstance(typeof(bool),null), e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_GetNATRSIPStatus</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_GetNATRSIPStatus(CpWANIPConnectionService sender, bool NewRSIPAvailable, bool NewNATEnabled, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for GetNATRSIPStatus calls that had no callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_GetNATRSIPStatus_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>GetNATRSIPStatus</b>. 
		/// </summary>
		public event Delegate_OnResult_GetNATRSIPStatus OnResult_GetNATRSIPStatus
		{
			add
			{
				OnResult_GetNATRSIPStatus_Event.Register(value);
			}
			remove
			{
				OnResult_GetNATRSIPStatus_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// Only NewPossibleConnectionTypes is converted; NewConnectionType stays a string. The
		/// conversion loop must run before slot 1 is cast to the enum, or that cast would unbox a
		/// string and throw.
		/// </summary>
		public void Sync_GetConnectionTypeInfo(out string NewConnectionType, out Enum_PossibleConnectionTypes NewPossibleConnectionTypes)
		{
			// GetConnectionTypeInfo UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[2];
			Args[0] = new UPnPArgument("NewConnectionType", "");
			Args[1] = new UPnPArgument("NewPossibleConnectionTypes", "");
			_S.InvokeSync("GetConnectionTypeInfo", Args);
			// Matching is by argument name, while the casts after the loop go by index. Both must
			// agree with the order in which the array was built.
			for (int MozartTemp2535837=0;MozartTemp2535837<Args.Length;++MozartTemp2535837)
			{
				switch(Args[MozartTemp2535837].Name)
				{
					case "NewPossibleConnectionTypes":
						switch((string)Args[MozartTemp2535837].DataValue)
						{
							case "Unconfigured":
								Args[MozartTemp2535837].DataValue = Enum_PossibleConnectionTypes.UNCONFIGURED;
								break;
							case "IP_Routed":
								Args[MozartTemp2535837].DataValue = Enum_PossibleConnectionTypes.IP_ROUTED;
								break;
							case "IP_Bridged":
								Args[MozartTemp2535837].DataValue = Enum_PossibleConnectionTypes.IP_BRIDGED;
								break;
							default:
								SetUnspecifiedValue("Enum_PossibleConnectionTypes",(string)Args[MozartTemp2535837].DataValue);
								Args[MozartTemp2535837].DataValue = Enum_PossibleConnectionTypes._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			NewConnectionType = (string)Args[0].DataValue;
			NewPossibleConnectionTypes = (Enum_PossibleConnectionTypes)Args[1].DataValue;
		}
		/// <summary>
		/// Delivers the result only through OnResult_GetConnectionTypeInfo.
		/// </summary>
		public void GetConnectionTypeInfo()
		{
			GetConnectionTypeInfo(null, null);
		}
		/// <remarks>
		/// GetConnectionTypeInfo UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, [Out] string <b>NewConnectionType</b>, [Out] Enum_PossibleConnectionTypes <b>NewPossibleConnectionTypes</b>, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void GetConnectionTypeInfo(object _Tag, Delegate_OnResult_GetConnectionTypeInfo _Callback)
		{
			UPnPArgument[] Args = new UPnPArgument[2];
			Args[0] = new UPnPArgument("NewConnectionType", "");
			Args[1] = new UPnPArgument("NewPossibleConnectionTypes", "");
			// Both slots start as empty placeholders. The sinks expect slot 0 to come back as a
			// string and slot 1 as a string that they convert to the enum.
			_S.InvokeAsync("GetConnectionTypeInfo", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_GetConnectionTypeInfo), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_GetConnectionTypeInfo));
		}
		/// <summary>
		/// Uses the same name-based conversion as the synchronous form. A reply of "IP_Routed" in
		/// slot 1 becomes IP_ROUTED before the callback or event receives it.
		/// </summary>
		private void Sink_GetConnectionTypeInfo(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			for (int i=0;i<Args.Length;++i)
			{
				switch(Args[i].Name)
				{
					case "NewPossibleConnectionTypes":
						switch((string)Args[i].DataValue)
						{
							case "Unconfigured":
								Args[i].DataValue = Enum_PossibleConnectionTypes.UNCONFIGURED;
								break;
							case "IP_Routed":
								Args[i].DataValue = Enum_PossibleConnectionTypes.IP_ROUTED;
								break;
							case "IP_Bridged":
								Args[i].DataValue = Enum_PossibleConnectionTypes.IP_BRIDGED;
								break;
							default:
								SetUnspecifiedValue("Enum_PossibleConnectionTypes",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_PossibleConnectionTypes._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			// The enum value is already in Args when the delegate is called, so the handler never
			// sees the raw string unless the value was unknown and stored.
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetConnectionTypeInfo)TagArray[1])(this, (string)Args[0].DataValue, (Enum_PossibleConnectionTypes)Args[1].DataValue, null, TagArray[0]);
			}
			else
			{
				OnResult_GetConnectionTypeInfo_Event.Fire(this, (string)Args[0].DataValue, (Enum_PossibleConnectionTypes)Args[1].DataValue, null, TagArray[0]);
			}
		}
		/// <summary>
		/// Substitutes a CreateObjectInstance string for NewConnectionType and a literal
		/// _UNSPECIFIED_ for the type list. That _UNSPECIFIED_ is not paired with a stored value
		/// from this call, so Enum_PossibleConnectionTypes_ToString on it returns whatever this
		/// thread stored earlier, if anything.
		/// </summary>
		private void Error_Sink_GetConnectionTypeInfo(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetConnectionTypeInfo)TagArray[1])(this, (string)UPnPService.CreateObjectInstance(typeof(string),null), (Enum_PossibleConnectionTypes)Enum_PossibleConnectionTypes._UNSPECIFIED_, e, TagArray[0]);
			}
			else
			{
				OnResult_GetConnectionTypeInfo_Event.Fire(this, (string)UPnPService.CreateObjectInstance(typeof(string),null), (Enum_PossibleConnectionTypes)Enum_PossibleConnectionTypes._UNSPECIFIED_, e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_GetConnectionTypeInfo</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_GetConnectionTypeInfo(CpWANIPConnectionService sender, string NewConnectionType, Enum_PossibleConnectionTypes NewPossibleConnectionTypes, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for GetConnectionTypeInfo calls that had no callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_GetConnectionTypeInfo_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>GetConnectionTypeInfo</b>. 
		/// </summary>
		public event Delegate_OnResult_GetConnectionTypeInfo OnResult_GetConnectionTypeInfo
		{
			add
			{
				OnResult_GetConnectionTypeInfo_Event.Register(value);
			}
			remove
			{
				OnResult_GetConnectionTypeInfo_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// The action takes and returns no arguments, so an empty array is sent and nothing is read
		/// back afterwards.
		/// </summary>
		public void Sync_RequestConnection()
		{
			// RequestConnection UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[0];
			_S.InvokeSync("RequestConnection", Args);
		}
		public void RequestConnection()
		{
			// With no tag and no callback, the result reaches only OnResult_RequestConnection
			// subscribers.
			RequestConnection(null, null);
		}
		/// <remarks>
		/// RequestConnection UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void RequestConnection(object _Tag, Delegate_OnResult_RequestConnection _Callback)
		{
			UPnPArgument[] Args = new UPnPArgument[0];
			// An empty argument array is still passed; the tag array carries only the caller's tag
			// and callback.
			_S.InvokeAsync("RequestConnection", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_RequestConnection), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_RequestConnection));
		}
		/// <summary>
		/// With no output arguments, success is reported by calling the callback or event with a
		/// null exception and the caller's tag.
		/// </summary>
		private void Sink_RequestConnection(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_RequestConnection)TagArray[1])(this, null, TagArray[0]);
			}
			else
			{
				OnResult_RequestConnection_Event.Fire(this, null, TagArray[0]);
			}
		}
		/// <summary>
		/// Differs from the success sink only in passing e instead of null, so a handler tells
		/// success from failure by testing e.
		/// </summary>
		private void Error_Sink_RequestConnection(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_RequestConnection)TagArray[1])(this, e, TagArray[0]);
			}
			else
			{
				OnResult_RequestConnection_Event.Fire(this, e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_RequestConnection</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_RequestConnection(CpWANIPConnectionService sender, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for RequestConnection calls started without a callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_RequestConnection_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>RequestConnection</b>. 
		/// </summary>
		public event Delegate_OnResult_RequestConnection OnResult_RequestConnection
		{
			add
			{
				OnResult_RequestConnection_Event.Register(value);
			}
			remove
			{
				OnResult_RequestConnection_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// Same shape as Sync_RequestConnection, with the ForceTermination action name and an empty
		/// argument array.
		/// </summary>
		public void Sync_ForceTermination()
		{
			// ForceTermination UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[0];
			_S.InvokeSync("ForceTermination", Args);
		}
		public void ForceTermination()
		{
			// Delivers the outcome only through OnResult_ForceTermination.
			ForceTermination(null, null);
		}
		/// <remarks>
		/// ForceTermination UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void ForceTermination(object _Tag, Delegate_OnResult_ForceTermination _Callback)
		{
			UPnPArgument[] Args = new UPnPArgument[0];
			_S.InvokeAsync("ForceTermination", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_ForceTermination), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_ForceTermination));
		}
		/// <summary>
		/// Reports success as a null exception plus the caller's tag, through the callback or the
		/// event.
		/// </summary>
		private void Sink_ForceTermination(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_ForceTermination)TagArray[1])(this, null, TagArray[0]);
			}
			else
			{
				OnResult_ForceTermination_Event.Fire(this, null, TagArray[0]);
			}
		}
		/// <summary>
		/// Passes the failure exception on; no argument values are reported for this action.
		/// </summary>
		private void Error_Sink_ForceTermination(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_ForceTermination)TagArray[1])(this, e, TagArray[0]);
			}
			else
			{
				OnResult_ForceTermination_Event.Fire(this, e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_ForceTermination</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_ForceTermination(CpWANIPConnectionService sender, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for ForceTermination calls that had no callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_ForceTermination_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>ForceTermination</b>. 
		/// </summary>
		public event Delegate_OnResult_ForceTermination OnResult_ForceTermination
		{
			add
			{
				OnResult_ForceTermination_Event.Register(value);
			}
			remove
			{
				OnResult_ForceTermination_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// Sends the three values that identify a mapping, encoding the protocol exactly as
		/// AddPortMapping does. Deleting with _UNSPECIFIED_ therefore sends this thread's stored
		/// protocol string, or "" if none.
		/// </summary>
		public void Sync_DeletePortMapping(string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol)
		{
			// DeletePortMapping UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[3];
			Args[0] = new UPnPArgument("NewRemoteHost", (string)NewRemoteHost);
			Args[1] = new UPnPArgument("NewExternalPort", (ushort)NewExternalPort);
			switch (NewProtocol)
			{
				case Enum_PortMappingProtocol.TCP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"TCP");
					break;
				case Enum_PortMappingProtocol.UDP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"UDP");
					break;
				default:
					Args[2] = new UPnPArgument("NewProtocol", (string)GetUnspecifiedValue("Enum_PortMappingProtocol"));
					break;
			}
			_S.InvokeSync("DeletePortMapping", Args);
			// Decodes NewProtocol in the array back to the enum by name, storing unknown text for
			// this thread as the other sinks do.
			for (int MozartTemp3049391=0;MozartTemp3049391<Args.Length;++MozartTemp3049391)
			{
				switch(Args[MozartTemp3049391].Name)
				{
					case "NewProtocol":
						switch((string)Args[MozartTemp3049391].DataValue)
						{
							case "TCP":
								Args[MozartTemp3049391].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[MozartTemp3049391].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[MozartTemp3049391].DataValue);
								Args[MozartTemp3049391].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			NewRemoteHost = (string)Args[0].DataValue;
			NewExternalPort = (ushort)Args[1].DataValue;
			NewProtocol = (Enum_PortMappingProtocol)Args[2].DataValue;
		}
		public void DeletePortMapping(string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol)
		{
			// With no tag and no callback, the result goes only to OnResult_DeletePortMapping.
			DeletePortMapping(NewRemoteHost, NewExternalPort, NewProtocol, null, null);
		}
		/// <remarks>
		/// DeletePortMapping UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, [Out] string <b>NewRemoteHost</b>, [Out] ushort <b>NewExternalPort</b>, [Out] Enum_PortMappingProtocol <b>NewProtocol</b>, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="NewRemoteHost">::DeletePortMappingRemoteHost</param>
		/// <param name="NewExternalPort">::DeletePortMappingExternalPort</param>
		/// <param name="NewProtocol">::DeletePortMappingProtocol</param>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void DeletePortMapping(string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, object _Tag, Delegate_OnResult_DeletePortMapping _Callback)
		{
			// The tag array order {_Tag, _Callback} must match what both DeletePortMapping sinks
			// unpack.
			UPnPArgument[] Args = new UPnPArgument[3];
			Args[0] = new UPnPArgument("NewRemoteHost", (string)NewRemoteHost);
			Args[1] = new UPnPArgument("NewExternalPort", (ushort)NewExternalPort);
			switch (NewProtocol)
			{
				case Enum_PortMappingProtocol.TCP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"TCP");
					break;
				case Enum_PortMappingProtocol.UDP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"UDP");
					break;
				default:
					// As in the synchronous form, an unspecified protocol resends the string last
					// stored on the calling thread.
					Args[2] = new UPnPArgument("NewProtocol", (string)GetUnspecifiedValue("Enum_PortMappingProtocol"));
					break;
			}
			_S.InvokeAsync("DeletePortMapping", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_DeletePortMapping), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_DeletePortMapping));
		}
		/// <summary>
		/// Echoes the three identifying values from Args to the callback or event after converting
		/// the protocol; the action has no other outputs.
		/// </summary>
		private void Sink_DeletePortMapping(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			for (int i=0;i<Args.Length;++i)
			{
				switch(Args[i].Name)
				{
					case "NewProtocol":
						switch((string)Args[i].DataValue)
						{
							case "TCP":
								Args[i].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[i].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			// Index 1 of the tag array holds the callback, which the code checks before it falls
			// back to the event.
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_DeletePortMapping)TagArray[1])(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, null, TagArray[0]);
			}
			else
			{
				OnResult_DeletePortMapping_Event.Fire(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, null, TagArray[0]);
			}
		}
		/// <summary>
		/// Unlike the Get* error sinks, every reported value is an input read from Args. The values
		/// stay meaningful on failure and tell the handler which mapping could not be deleted.
		/// </summary>
		private void Error_Sink_DeletePortMapping(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			for (int i=0;i<Args.Length;++i)
			{
				switch(Args[i].Name)
				{
					case "NewProtocol":
						switch((string)Args[i].DataValue)
						{
							case "TCP":
								Args[i].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[i].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_DeletePortMapping)TagArray[1])(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, e, TagArray[0]);
			}
			else
			{
				OnResult_DeletePortMapping_Event.Fire(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_DeletePortMapping</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_DeletePortMapping(CpWANIPConnectionService sender, string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for DeletePortMapping calls started without a callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_DeletePortMapping_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>DeletePortMapping</b>. 
		/// </summary>
		public event Delegate_OnResult_DeletePortMapping OnResult_DeletePortMapping
		{
			add
			{
				OnResult_DeletePortMapping_Event.Register(value);
			}
			remove
			{
				OnResult_DeletePortMapping_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// Sends one string input with no enum mapping, so any text, including null, goes to the
		/// service as given.
		/// </summary>
		public void Sync_SetConnectionType(string NewConnectionType)
		{
			// SetConnectionType UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[1];
			Args[0] = new UPnPArgument("NewConnectionType", (string)NewConnectionType);
			_S.InvokeSync("SetConnectionType", Args);
			NewConnectionType = (string)Args[0].DataValue;
		}
		public void SetConnectionType(string NewConnectionType)
		{
			// The outcome reaches only subscribers of OnResult_SetConnectionType.
			SetConnectionType(NewConnectionType, null, null);
		}
		/// <remarks>
		/// SetConnectionType UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, [Out] string <b>NewConnectionType</b>, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="NewConnectionType">::SetConnectionTypeNewConnectionType</param>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void SetConnectionType(string NewConnectionType, object _Tag, Delegate_OnResult_SetConnectionType _Callback)
		{
			// Single input argument; the sinks read the same slot back to report what was sent.
			UPnPArgument[] Args = new UPnPArgument[1];
			Args[0] = new UPnPArgument("NewConnectionType", (string)NewConnectionType);
			_S.InvokeAsync("SetConnectionType", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_SetConnectionType), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_SetConnectionType));
		}
		/// <summary>
		/// Reports the NewConnectionType value found in Args with a null exception, through the
		/// callback or the event.
		/// </summary>
		private void Sink_SetConnectionType(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_SetConnectionType)TagArray[1])(this, (string)Args[0].DataValue, null, TagArray[0]);
			}
			else
			{
				OnResult_SetConnectionType_Event.Fire(this, (string)Args[0].DataValue, null, TagArray[0]);
			}
		}
		/// <summary>
		/// On failure the string in Args is still reported, together with e, so the handler knows
		/// which type was being set.
		/// </summary>
		private void Error_Sink_SetConnectionType(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_SetConnectionType)TagArray[1])(this, (string)Args[0].DataValue, e, TagArray[0]);
			}
			else
			{
				OnResult_SetConnectionType_Event.Fire(this, (string)Args[0].DataValue, e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_SetConnectionType</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_SetConnectionType(CpWANIPConnectionService sender, string NewConnectionType, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for SetConnectionType calls that had no callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_SetConnectionType_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>SetConnectionType</b>. 
		/// </summary>
		public event Delegate_OnResult_SetConnectionType OnResult_SetConnectionType
		{
			add
			{
				OnResult_SetConnectionType_Event.Register(value);
			}
			remove
			{
				OnResult_SetConnectionType_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// The single output starts as an empty placeholder and is cast as string after the call. A
		/// string cast accepts null, so a null value passes through instead of throwing.
		/// </summary>
		public void Sync_GetExternalIPAddress(out string NewExternalIPAddress)
		{
			// GetExternalIPAddress UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[1];
			Args[0] = new UPnPArgument("NewExternalIPAddress", "");
			_S.InvokeSync("GetExternalIPAddress", Args);
			NewExternalIPAddress = (string)Args[0].DataValue;
		}
		public void GetExternalIPAddress()
		{
			// Delivers the address only through OnResult_GetExternalIPAddress.
			GetExternalIPAddress(null, null);
		}
		/// <remarks>
		/// GetExternalIPAddress UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, [Out] string <b>NewExternalIPAddress</b>, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void GetExternalIPAddress(object _Tag, Delegate_OnResult_GetExternalIPAddress _Callback)
		{
			UPnPArgument[] Args = new UPnPArgument[1];
			Args[0] = new UPnPArgument("NewExternalIPAddress", "");
			// The success sink casts slot 0 as string; the error sink ignores it.
			_S.InvokeAsync("GetExternalIPAddress", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_GetExternalIPAddress), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_GetExternalIPAddress));
		}
		private void Sink_GetExternalIPAddress(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetExternalIPAddress)TagArray[1])(this, (string)Args[0].DataValue, null, TagArray[0]);
			}
			else
			{
				OnResult_GetExternalIPAddress_Event.Fire(this, (string)Args[0].DataValue, null, TagArray[0]);
			}
		}
		/// <summary>
		/// On failure the address comes from CreateObjectInstance for typeof(string) rather than
		/// from Args.
		/// </summary>
		private void Error_Sink_GetExternalIPAddress(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetExternalIPAddress)TagArray[1])(this, (string)UPnPService.CreateObjectInstance(typeof(string),null), e, TagArray[0]);
			}
			else
			{
				OnResult_GetExternalIPAddress_Event.Fire(this, (string)UPnPService.CreateObjectInstance(typeof(string),null), e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_GetExternalIPAddress</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_GetExternalIPAddress(CpWANIPConnectionService sender, string NewExternalIPAddress, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for GetExternalIPAddress calls that had no callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_GetExternalIPAddress_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>GetExternalIPAddress</b>. 
		/// </summary>
		public event Delegate_OnResult_GetExternalIPAddress OnResult_GetExternalIPAddress
		{
			add
			{
				OnResult_GetExternalIPAddress_Event.Register(value);
			}
			remove
			{
				OnResult_GetExternalIPAddress_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// Three outputs start as empty placeholders, and the loop converts two of them by name. A
		/// reply of "Connected" and "ERROR_NONE" gives CONNECTED and ERROR_NONE, while an unknown
		/// status gives _UNSPECIFIED_ and is stored under "&lt;thread
		/// hash&gt;:Enum_ConnectionStatus". NewUptime is unboxed as uint without conversion.
		/// </summary>
		public void Sync_GetStatusInfo(out Enum_ConnectionStatus NewConnectionStatus, out Enum_LastConnectionError NewLastConnectionError, out uint NewUptime)
		{
			// GetStatusInfo UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[3];
			Args[0] = new UPnPArgument("NewConnectionStatus", "");
			Args[1] = new UPnPArgument("NewLastConnectionError", "");
			Args[2] = new UPnPArgument("NewUptime", "");
			_S.InvokeSync("GetStatusInfo", Args);
			for (int MozartTemp4115845=0;MozartTemp4115845<Args.Length;++MozartTemp4115845)
			{
				switch(Args[MozartTemp4115845].Name)
				{
					case "NewConnectionStatus":
						switch((string)Args[MozartTemp4115845].DataValue)
						{
							case "Unconfigured":
								Args[MozartTemp4115845].DataValue = Enum_ConnectionStatus.UNCONFIGURED;
								break;
							case "Connected":
								Args[MozartTemp4115845].DataValue = Enum_ConnectionStatus.CONNECTED;
								break;
							case "Disconnected":
								Args[MozartTemp4115845].DataValue = Enum_ConnectionStatus.DISCONNECTED;
								break;
							default:
								SetUnspecifiedValue("Enum_ConnectionStatus",(string)Args[MozartTemp4115845].DataValue);
								Args[MozartTemp4115845].DataValue = Enum_ConnectionStatus._UNSPECIFIED_;
								break;
						}
						break;
					// Error codes other than the two known strings collapse to _UNSPECIFIED_. The
					// text is kept for this thread and can be read back through
					// Enum_LastConnectionError_ToString.
					case "NewLastConnectionError":
						switch((string)Args[MozartTemp4115845].DataValue)
						{
							case "ERROR_NONE":
								Args[MozartTemp4115845].DataValue = Enum_LastConnectionError.ERROR_NONE;
								break;
							case "ERROR_UNKNOWN":
								Args[MozartTemp4115845].DataValue = Enum_LastConnectionError.ERROR_UNKNOWN;
								break;
							default:
								SetUnspecifiedValue("Enum_LastConnectionError",(string)Args[MozartTemp4115845].DataValue);
								Args[MozartTemp4115845].DataValue = Enum_LastConnectionError._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			NewConnectionStatus = (Enum_ConnectionStatus)Args[0].DataValue;
			NewLastConnectionError = (Enum_LastConnectionError)Args[1].DataValue;
			NewUptime = (uint)Args[2].DataValue;
		}
		public void GetStatusInfo()
		{
			// With no tag or callback, the status reaches only OnResult_GetStatusInfo subscribers.
			GetStatusInfo(null, null);
		}
		/// <remarks>
		/// GetStatusInfo UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, [Out] Enum_ConnectionStatus <b>NewConnectionStatus</b>, [Out] Enum_LastConnectionError <b>NewLastConnectionError</b>, [Out] uint <b>NewUptime</b>, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void GetStatusInfo(object _Tag, Delegate_OnResult_GetStatusInfo _Callback)
		{
			UPnPArgument[] Args = new UPnPArgument[3];
			Args[0] = new UPnPArgument("NewConnectionStatus", "");
			Args[1] = new UPnPArgument("NewLastConnectionError", "");
			Args[2] = new UPnPArgument("NewUptime", "");
			// The order of the three placeholders fixes the indices the sinks read: status at 0,
			// error at 1, uptime at 2.
			_S.InvokeAsync("GetStatusInfo", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_GetStatusInfo), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_GetStatusInfo));
		}
		/// <summary>
		/// Converts both enum outputs in place before the delegate call unboxes them. Uptime must
		/// already be a boxed uint in slot 2.
		/// </summary>
		private void Sink_GetStatusInfo(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			for (int i=0;i<Args.Length;++i)
			{
				switch(Args[i].Name)
				{
					case "NewConnectionStatus":
						switch((string)Args[i].DataValue)
						{
							case "Unconfigured":
								Args[i].DataValue = Enum_ConnectionStatus.UNCONFIGURED;
								break;
							case "Connected":
								Args[i].DataValue = Enum_ConnectionStatus.CONNECTED;
								break;
							case "Disconnected":
								Args[i].DataValue = Enum_ConnectionStatus.DISCONNECTED;
								break;
							default:
								SetUnspecifiedValue("Enum_ConnectionStatus",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_ConnectionStatus._UNSPECIFIED_;
								break;
						}
						break;
					case "NewLastConnectionError":
						switch((string)Args[i].DataValue)
						{
							case "ERROR_NONE":
								Args[i].DataValue = Enum_LastConnectionError.ERROR_NONE;
								break;
							case "ERROR_UNKNOWN":
								Args[i].DataValue = Enum_LastConnectionError.ERROR_UNKNOWN;
								break;
							default:
								SetUnspecifiedValue("Enum_LastConnectionError",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_LastConnectionError._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetStatusInfo)TagArray[1])(this, (Enum_ConnectionStatus)Args[0].DataValue, (Enum_LastConnectionError)Args[1].DataValue, (uint)Args[2].DataValue, null, TagArray[0]);
			}
			else
			{
				OnResult_GetStatusInfo_Event.Fire(this, (Enum_ConnectionStatus)Args[0].DataValue, (Enum_LastConnectionError)Args[1].DataValue, (uint)Args[2].DataValue, null, TagArray[0]);
			}
		}
		/// <summary>
		/// On failure both enums are reported as _UNSPECIFIED_ and the uptime comes from
		/// CreateObjectInstance for typeof(uint). The stored unspecified strings are left as they
		/// were.
		/// </summary>
		private void Error_Sink_GetStatusInfo(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetStatusInfo)TagArray[1])(this, (Enum_ConnectionStatus)Enum_ConnectionStatus._UNSPECIFIED_, (Enum_LastConnectionError)Enum_LastConnectionError._UNSPECIFIED_, (uint)UPnPService.CreateObjectInstance(typeof(uint),null), e, TagArray[0]);
			}
			else
			{
				OnResult_GetStatusInfo_Event.Fire(this, (Enum_ConnectionStatus)Enum_ConnectionStatus._UNSPECIFIED_, (Enum_LastConnectionError)Enum_LastConnectionError._UNSPECIFIED_, (uint)UPnPService.CreateObjectInstance(typeof(uint),null), e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_GetStatusInfo</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_GetStatusInfo(CpWANIPConnectionService sender, Enum_ConnectionStatus NewConnectionStatus, Enum_LastConnectionError NewLastConnectionError, uint NewUptime, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for GetStatusInfo calls started without a callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_GetStatusInfo_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>GetStatusInfo</b>. 
		/// </summary>
		public event Delegate_OnResult_GetStatusInfo OnResult_GetStatusInfo
		{
			add
			{
				OnResult_GetStatusInfo_Event.Register(value);
			}
			remove
			{
				OnResult_GetStatusInfo_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// Sends only the index in slot 0; slots 1 to 8 are output placeholders. After the loop
		/// turns NewProtocol into the enum, the outputs are unboxed by position as string, ushort,
		/// enum, ushort, string, bool, string and uint, so the reply must leave exactly those
		/// types.
		/// </summary>
		public void Sync_GetGenericPortMappingEntry(ushort NewPortMappingIndex, out string NewRemoteHost, out ushort NewExternalPort, out Enum_PortMappingProtocol NewProtocol, out ushort NewInternalPort, out string NewInternalClient, out bool NewEnabled, out string NewPortMappingDescription, out uint NewLeaseDuration)
		{
			// GetGenericPortMappingEntry UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[9];
			Args[0] = new UPnPArgument("NewPortMappingIndex", (ushort)NewPortMappingIndex);
			Args[1] = new UPnPArgument("NewRemoteHost", "");
			Args[2] = new UPnPArgument("NewExternalPort", "");
			Args[3] = new UPnPArgument("NewProtocol", "");
			Args[4] = new UPnPArgument("NewInternalPort", "");
			Args[5] = new UPnPArgument("NewInternalClient", "");
			Args[6] = new UPnPArgument("NewEnabled", "");
			Args[7] = new UPnPArgument("NewPortMappingDescription", "");
			Args[8] = new UPnPArgument("NewLeaseDuration", "");
			_S.InvokeSync("GetGenericPortMappingEntry", Args);
			// Only slot 3, NewProtocol, is converted; the other slots keep whatever the service
			// stored in them.
			for (int MozartTemp4114533=0;MozartTemp4114533<Args.Length;++MozartTemp4114533)
			{
				switch(Args[MozartTemp4114533].Name)
				{
					case "NewProtocol":
						switch((string)Args[MozartTemp4114533].DataValue)
						{
							case "TCP":
								Args[MozartTemp4114533].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[MozartTemp4114533].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[MozartTemp4114533].DataValue);
								Args[MozartTemp4114533].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			NewPortMappingIndex = (ushort)Args[0].DataValue;
			NewRemoteHost = (string)Args[1].DataValue;
			NewExternalPort = (ushort)Args[2].DataValue;
			NewProtocol = (Enum_PortMappingProtocol)Args[3].DataValue;
			NewInternalPort = (ushort)Args[4].DataValue;
			NewInternalClient = (string)Args[5].DataValue;
			NewEnabled = (bool)Args[6].DataValue;
			NewPortMappingDescription = (string)Args[7].DataValue;
			NewLeaseDuration = (uint)Args[8].DataValue;
		}
		public void GetGenericPortMappingEntry(ushort NewPortMappingIndex)
		{
			// With no tag or callback, the entry reaches only OnResult_GetGenericPortMappingEntry.
			GetGenericPortMappingEntry(NewPortMappingIndex, null, null);
		}
		/// <remarks>
		/// GetGenericPortMappingEntry UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, [Out] ushort <b>NewPortMappingIndex</b>, [Out] string <b>NewRemoteHost</b>, [Out] ushort <b>NewExternalPort</b>, [Out] Enum_PortMappingProtocol <b>NewProtocol</b>, [Out] ushort <b>NewInternalPort</b>, [Out] string <b>NewInternalClient</b>, [Out] bool <b>NewEnabled</b>, [Out] string <b>NewPortMappingDescription</b>, [Out] uint <b>NewLeaseDuration</b>, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="NewPortMappingIndex">::GetGenericPortMappingEntryPortMappingIndex</param>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void GetGenericPortMappingEntry(ushort NewPortMappingIndex, object _Tag, Delegate_OnResult_GetGenericPortMappingEntry _Callback)
		{
			UPnPArgument[] Args = new UPnPArgument[9];
			Args[0] = new UPnPArgument("NewPortMappingIndex", (ushort)NewPortMappingIndex);
			Args[1] = new UPnPArgument("NewRemoteHost", "");
			Args[2] = new UPnPArgument("NewExternalPort", "");
			Args[3] = new UPnPArgument("NewProtocol", "");
			Args[4] = new UPnPArgument("NewInternalPort", "");
			Args[5] = new UPnPArgument("NewInternalClient", "");
			Args[6] = new UPnPArgument("NewEnabled", "");
			Args[7] = new UPnPArgument("NewPortMappingDescription", "");
			Args[8] = new UPnPArgument("NewLeaseDuration", "");
			// Slot 0 carries the requested index and is reported back by both sinks, so a handler
			// can match each result to its request.
			_S.InvokeAsync("GetGenericPortMappingEntry", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_GetGenericPortMappingEntry), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_GetGenericPortMappingEntry));
		}
		/// <summary>
		/// Converts NewProtocol in slot 3, then hands all nine values with a null exception to the
		/// callback or event.
		/// </summary>
		private void Sink_GetGenericPortMappingEntry(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			for (int i=0;i<Args.Length;++i)
			{
				switch(Args[i].Name)
				{
					case "NewProtocol":
						switch((string)Args[i].DataValue)
						{
							case "TCP":
								Args[i].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[i].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			object[] TagArray = (object[])_Tag;
			// The delegate's first value is the index from slot 0, then the eight mapping fields
			// in slot order.
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetGenericPortMappingEntry)TagArray[1])(this, (ushort)Args[0].DataValue, (string)Args[1].DataValue, (ushort)Args[2].DataValue, (Enum_PortMappingProtocol)Args[3].DataValue, (ushort)Args[4].DataValue, (string)Args[5].DataValue, (bool)Args[6].DataValue, (string)Args[7].DataValue, (uint)Args[8].DataValue, null, TagArray[0]);
			}
			else
			{
				OnResult_GetGenericPortMappingEntry_Event.Fire(this, (ushort)Args[0].DataValue, (string)Args[1].DataValue, (ushort)Args[2].DataValue, (Enum_PortMappingProtocol)Args[3].DataValue, (ushort)Args[4].DataValue, (string)Args[5].DataValue, (bool)Args[6].DataValue, (string)Args[7].DataValue, (uint)Args[8].DataValue, null, TagArray[0]);
			}
		}
		/// <summary>
		/// Reports the requested index from Args[0], so the handler knows which entry failed. The
		/// other eight values come from CreateObjectInstance for each type, with _UNSPECIFIED_ for
		/// the protocol.
		/// </summary>
		private void Error_Sink_GetGenericPortMappingEntry(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetGenericPortMappingEntry)TagArray[1])(this, (ushort)Args[0].DataValue, (string)UPnPService.CreateObjectInstance(typeof(string),null), (ushort)UPnPService.CreateObjectInstance(typeof(ushort),null), (Enum_PortMappingProtocol)Enum_PortMappingProtocol._UNSPECIFIED_, (ushort)UPnPService.CreateObjectInstance(typeof(ushort),null), (string)UPnPService.CreateObjectInstance(typeof(string),null), (bool)UPnPService.CreateObjectInstance(typeof(bool),null), (string)UPnPService.CreateObjectInstance(typeof(string),null), (uint)UPnPService.CreateObjectInstance(typeof(uint),null), e, TagArray[0]);
			}
			else
			{
				OnResult_GetGenericPortMappingEntry_Event.Fire(this, (ushort)Args[0].DataValue, (string)UPnPService.CreateObjectInstance(typeof(string),null), (ushort)UPnPService.CreateObjectInstance(typeof(ushort),null), (Enum_PortMappingProtocol)Enum_PortMappingProtocol._UNSPECIFIED_, (ushort)UPnPService.CreateObjectInstance(typeof(ushort),null), (string)UPnPService.CreateObjectInstance(typeof(string),null), (bool)UPnPService.CreateObjectInstance(typeof(bool),null), (string)UPnPService.CreateObjectInstance(typeof(string),null), (uint)UPnPService.CreateObjectInstance(typeof(uint),null), e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_GetGenericPortMappingEntry</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_GetGenericPortMappingEntry(CpWANIPConnectionService sender, ushort NewPortMappingIndex, string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, ushort NewInternalPort, string NewInternalClient, bool NewEnabled, string NewPortMappingDescription, uint NewLeaseDuration, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for GetGenericPortMappingEntry calls that had no callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_GetGenericPortMappingEntry_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>GetGenericPortMappingEntry</b>. 
		/// </summary>
		public event Delegate_OnResult_GetGenericPortMappingEntry OnResult_GetGenericPortMappingEntry
		{
			add
			{
				OnResult_GetGenericPortMappingEntry_Event.Register(value);
			}
			remove
			{
				OnResult_GetGenericPortMappingEntry_Event.UnRegister(value);
			}
		}

		/// <summary>
		/// Three inputs identify the mapping, with the protocol encoded as in AddPortMapping. Slots
		/// 3 to 7 are output placeholders, unboxed after the call as ushort, string, bool, string
		/// and uint.
		/// </summary>
		public void Sync_GetSpecificPortMappingEntry(string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, out ushort NewInternalPort, out string NewInternalClient, out bool NewEnabled, out string NewPortMappingDescription, out uint NewLeaseDuration)
		{
			// GetSpecificPortMappingEntry UPnP Action (synchronous) (Control Point side)
			UPnPArgument[] Args = new UPnPArgument[8];
			Args[0] = new UPnPArgument("NewRemoteHost", (string)NewRemoteHost);
			Args[1] = new UPnPArgument("NewExternalPort", (ushort)NewExternalPort);
			// An unspecified protocol sends the string last stored on this thread, or "" if there
			// is none.
			switch (NewProtocol)
			{
				case Enum_PortMappingProtocol.TCP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"TCP");
					break;
				case Enum_PortMappingProtocol.UDP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"UDP");
					break;
				default:
					Args[2] = new UPnPArgument("NewProtocol", (string)GetUnspecifiedValue("Enum_PortMappingProtocol"));
					break;
			}
			Args[3] = new UPnPArgument("NewInternalPort", "");
			Args[4] = new UPnPArgument("NewInternalClient", "");
			Args[5] = new UPnPArgument("NewEnabled", "");
			Args[6] = new UPnPArgument("NewPortMappingDescription", "");
			Args[7] = new UPnPArgument("NewLeaseDuration", "");
			_S.InvokeSync("GetSpecificPortMappingEntry", Args);
			// Decodes slot 2 back into the enum so it can be unboxed with the other values.
			for (int MozartTemp4114532=0;MozartTemp4114532<Args.Length;++MozartTemp4114532)
			{
				switch(Args[MozartTemp4114532].Name)
				{
					case "NewProtocol":
						switch((string)Args[MozartTemp4114532].DataValue)
						{
							case "TCP":
								Args[MozartTemp4114532].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[MozartTemp4114532].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[MozartTemp4114532].DataValue);
								Args[MozartTemp4114532].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			NewRemoteHost = (string)Args[0].DataValue;
			NewExternalPort = (ushort)Args[1].DataValue;
			NewProtocol = (Enum_PortMappingProtocol)Args[2].DataValue;
			NewInternalPort = (ushort)Args[3].DataValue;
			NewInternalClient = (string)Args[4].DataValue;
			NewEnabled = (bool)Args[5].DataValue;
			NewPortMappingDescription = (string)Args[6].DataValue;
			NewLeaseDuration = (uint)Args[7].DataValue;
		}
		public void GetSpecificPortMappingEntry(string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol)
		{
			// Delivers the entry only through OnResult_GetSpecificPortMappingEntry.
			GetSpecificPortMappingEntry(NewRemoteHost, NewExternalPort, NewProtocol, null, null);
		}
		/// <remarks>
		/// GetSpecificPortMappingEntry UPnP Action (asynchronous).
		/// <para>Invoke the action. This method only works on <b>Control Point</b> side.
		/// The result is returned by the callback pointer <b>_Callback</b>, which has the following signature:<br/>
		/// Callback(CpWANIPConnectionService sender, [Out] string <b>NewRemoteHost</b>, [Out] ushort <b>NewExternalPort</b>, [Out] Enum_PortMappingProtocol <b>NewProtocol</b>, [Out] ushort <b>NewInternalPort</b>, [Out] string <b>NewInternalClient</b>, [Out] bool <b>NewEnabled</b>, [Out] string <b>NewPortMappingDescription</b>, [Out] uint <b>NewLeaseDuration</b>, UPnPInvokeException e, _Tag);</para>
		/// </remarks>
		/// <param name="NewRemoteHost">::GetSpecificPortMappingEntryRemoteHost</param>
		/// <param name="NewExternalPort">::GetSpecificPortMappingEntryExternalPort</param>
		/// <param name="NewProtocol">::GetSpecificPortMappingEntryProtocol</param>
		/// <param name="_Tag">User State variable to be passed to callback</param>
		/// <param name="_Callback">The Callback method</param>
		public void GetSpecificPortMappingEntry(string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, object _Tag, Delegate_OnResult_GetSpecificPortMappingEntry _Callback)
		{
			UPnPArgument[] Args = new UPnPArgument[8];
			Args[0] = new UPnPArgument("NewRemoteHost", (string)NewRemoteHost);
			Args[1] = new UPnPArgument("NewExternalPort", (ushort)NewExternalPort);
			switch (NewProtocol)
			{
				case Enum_PortMappingProtocol.TCP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"TCP");
					break;
				case Enum_PortMappingProtocol.UDP:
					Args[2] = new UPnPArgument("NewProtocol", (string)"UDP");
					break;
				default:
					Args[2] = new UPnPArgument("NewProtocol", (string)GetUnspecifiedValue("Enum_PortMappingProtocol"));
					break;
			}
			Args[3] = new UPnPArgument("NewInternalPort", "");
			Args[4] = new UPnPArgument("NewInternalClient", "");
			Args[5] = new UPnPArgument("NewEnabled", "");
			Args[6] = new UPnPArgument("NewPortMappingDescription", "");
			Args[7] = new UPnPArgument("NewLeaseDuration", "");
			// As with the other asynchronous calls, the tag array order must match what the two
			// sinks below unpack.
			_S.InvokeAsync("GetSpecificPortMappingEntry", Args, new object[]{_Tag, _Callback}, new UPnPService.UPnPServiceInvokeHandler(Sink_GetSpecificPortMappingEntry), new UPnPService.UPnPServiceInvokeErrorHandler(this.Error_Sink_GetSpecificPortMappingEntry));
		}
		/// <summary>
		/// Converts the protocol input back to the enum, then reports the three identifying inputs
		/// and five outputs with a null exception.
		/// </summary>
		private void Sink_GetSpecificPortMappingEntry(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			for (int i=0;i<Args.Length;++i)
			{
				switch(Args[i].Name)
				{
					case "NewProtocol":
						switch((string)Args[i].DataValue)
						{
							case "TCP":
								Args[i].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[i].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			// The callback, when present, takes precedence and the event is not raised.
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetSpecificPortMappingEntry)TagArray[1])(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, (ushort)Args[3].DataValue, (string)Args[4].DataValue, (bool)Args[5].DataValue, (string)Args[6].DataValue, (uint)Args[7].DataValue, null, TagArray[0]);
			}
			else
			{
				OnResult_GetSpecificPortMappingEntry_Event.Fire(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, (ushort)Args[3].DataValue, (string)Args[4].DataValue, (bool)Args[5].DataValue, (string)Args[6].DataValue, (uint)Args[7].DataValue, null, TagArray[0]);
			}
		}
		/// <summary>
		/// Converts the protocol input back to the enum so Args[2] can be reported. It echoes the
		/// three identifying inputs and fills the five outputs from CreateObjectInstance for their
		/// types.
		/// </summary>
		private void Error_Sink_GetSpecificPortMappingEntry(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			for (int i=0;i<Args.Length;++i)
			{
				switch(Args[i].Name)
				{
					case "NewProtocol":
						switch((string)Args[i].DataValue)
						{
							case "TCP":
								Args[i].DataValue = Enum_PortMappingProtocol.TCP;
								break;
							case "UDP":
								Args[i].DataValue = Enum_PortMappingProtocol.UDP;
								break;
							default:
								SetUnspecifiedValue("Enum_PortMappingProtocol",(string)Args[i].DataValue);
								Args[i].DataValue = Enum_PortMappingProtocol._UNSPECIFIED_;
								break;
						}
						break;
				}
			}
			// The caller's tag, at index 0, is passed on with the exception so the handler can
			// match the failure to its request.
			object[] TagArray = (object[])_Tag;
			if (TagArray[1]!=null)
			{
				((Delegate_OnResult_GetSpecificPortMappingEntry)TagArray[1])(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, (ushort)UPnPService.CreateObjectInstance(typeof(ushort),null), (string)UPnPService.CreateObjectInstance(typeof(string),null), (bool)UPnPService.CreateObjectInstance(typeof(bool),null), (string)UPnPService.CreateObjectInstance(typeof(string),null), (uint)UPnPService.CreateObjectInstance(typeof(uint),null), e, TagArray[0]);
			}
			else
			{
				OnResult_GetSpecificPortMappingEntry_Event.Fire(this, (string)Args[0].DataValue, (ushort)Args[1].DataValue, (Enum_PortMappingProtocol)Args[2].DataValue, (ushort)UPnPService.CreateObjectInstance(typeof(ushort),null), (string)UPnPService.CreateObjectInstance(typeof(string),null), (bool)UPnPService.CreateObjectInstance(typeof(bool),null), (string)UPnPService.CreateObjectInstance(typeof(string),null), (uint)UPnPService.CreateObjectInstance(typeof(uint),null), e, TagArray[0]);
			}
		}
		/// <remarks>
		/// Event structure for handler <c>OnResult_GetSpecificPortMappingEntry</c>.
		/// </remarks>
		public delegate void Delegate_OnResult_GetSpecificPortMappingEntry(CpWANIPConnectionService sender, string NewRemoteHost, ushort NewExternalPort, Enum_PortMappingProtocol NewProtocol, ushort NewInternalPort, string NewInternalClient, bool NewEnabled, string NewPortMappingDescription, uint NewLeaseDuration, UPnPInvokeException e, object _Tag);
		/// <summary>
		/// Raised only for GetSpecificPortMappingEntry calls started without a callback.
		/// </summary>
		private Intel.Utilities.WeakEvent OnResult_GetSpecificPortMappingEntry_Event = new Intel.Utilities.WeakEvent();
		/// <summary>
		/// Delegate event for invocation result of action <b>GetSpecificPortMappingEntry</b>. 
		/// </summary>
		public event Delegate_OnResult_GetSpecificPortMappingEntry OnResult_GetSpecificPortMappingEntry
		{
			add
			{
				OnResult_GetSpecificPortMappingEntry_Event.Register(value);
			}
			remove
			{
				OnResult_GetSpecificPortMappingEntry_Event.UnRegister(value);
			}
		}
	}
}
