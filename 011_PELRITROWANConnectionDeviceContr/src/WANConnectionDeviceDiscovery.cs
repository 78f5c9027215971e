/*
 * Wraps a UPnP smart control point that searches for WANConnectionDevice:1 devices and passes its
 * arrival and departure callbacks on as this class's own add and remove events. Subscribers are
 * held in WeakEvent objects, and the private sinks fire them with this wrapper as sender. Start
 * must run before ReScan or ForceDisposeDevice, because scp stays null until then.
 */
using Intel.Utilities;
using Intel.UPNP;

namespace PELRITRO.WANConnectionDeviceControlPoint
{
	//
	// Control Point class for WAN Connection Device
	//
    public class WANConnectionDeviceDiscovery
    {
        public delegate void DiscoveryHandler(WANConnectionDeviceDiscovery sender, UPnPDevice dev);
        public event DiscoveryHandler OnAddedDevice
        {
            add
            {
                AddEvent.Register(value);
            }
            remove
            {
                AddEvent.UnRegister(value);
            }
        }
        public event DiscoveryHandler OnRemovedDevice
        {
            add
            {
                RemoveEvent.Register(value);
            }
            remove
            {
                RemoveEvent.UnRegister(value);
            }
        }
		
        /// <summary>
        /// These are the stores behind both events: the add and remove accessors route each
        /// subscription to Register or UnRegister.
        /// </summary>
        private WeakEvent AddEvent = new WeakEvent(),RemoveEvent = new WeakEvent();
		private UPnPSmartControlPoint scp;

        public WANConnectionDeviceDiscovery()
        {
        }
        public void Start()
        {
            scp = new UPnPSmartControlPoint(new UPnPSmartControlPoint.DeviceHandler(OnAddSink),null,"urn:schemas-upnp-org:device:WANConnectionDevice:1");
            scp.OnRemovedDevice += new UPnPSmartControlPoint.DeviceHandler(OnRemoveSink);
        }
        public void ReScan()
        {
            scp.Rescan();
        }
        /// <summary>
        /// On an embedded device, the recursion walks up to the root before scp is used, so calling
        /// this before Start throws a NullReferenceException.
        /// </summary>
        public void ForceDisposeDevice(UPnPDevice dev)
        {
            if (dev.ParentDevice != null)
            {
                // For embedded devices, just dispose the topmost device
                ForceDisposeDevice(dev.ParentDevice);
            }
            else
            {
                // dispose of the device
                scp.ForceDisposeDevice(dev);
            }
        }

        /// <summary>
        /// Adapts the smart control point's callback to DiscoveryHandler, with this wrapper as
        /// sender in place of the control point.
        /// </summary>
        private void OnAddSink(UPnPSmartControlPoint sender, UPnPDevice d)
        {
            this.AddEvent.Fire(this,d);
        }
        private void OnRemoveSink(UPnPSmartControlPoint sender, UPnPDevice d)
        {
            this.RemoveEvent.Fire(this,d);
        }
    }
}
