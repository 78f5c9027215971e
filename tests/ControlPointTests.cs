/*
 * Runs a WAN IP connection service end to end. Each test finds a device through discovery and
 * wraps its connection service in the control point. It then works with port mappings through the
 * blocking Sync_ calls and through the asynchronous calls that report to a delegate. Both tests
 * need a device to answer within five seconds, and each deletes the mappings it adds. Failures
 * come back as UPnPInvokeException, whose UPNP error code the tests check.
 */
using System;
using System.Threading;
using Intel.UPNP;
using PELRITRO.WANConnectionDeviceControlPoint;
using Xunit;
using Protocol = PELRITRO.WANConnectionDeviceControlPoint.CpWANIPConnectionService.Enum_PortMappingProtocol;

namespace Tests
{
	public class ControlPointTests
	{
		// The device as SampleDeviceMain gets it: through discovery, then its WANIPConnection service.
		static CpWANIPConnectionService Discover()
		{
			UPnPDevice found = null;
			// Set from the discovery callback, which may run on another thread; waiting on it
			// turns the asynchronous announcement into a blocking step.
			ManualResetEvent added = new ManualResetEvent(false);
			WANConnectionDeviceDiscovery.DiscoveryHandler handler = delegate(WANConnectionDeviceDiscovery sender, UPnPDevice d) { found = d; added.Set(); };
			WANConnectionDeviceDiscovery discovery = new WANConnectionDeviceDiscovery();
			discovery.OnAddedDevice += handler;
			discovery.Start();
			// Fails the test after five seconds instead of hanging, and found is read only after
			// this wait has succeeded.
			Assert.True(added.WaitOne(5000));
			// Keeps the handler delegate reachable until after the wait, so the garbage collector
			// cannot reclaim it while discovery may still call it.
			GC.KeepAlive(handler);
			Assert.NotEmpty(found.FriendlyName);
			return new CpWANIPConnectionService(found.GetServices(CpWANIPConnectionService.SERVICE_NAME)[0]);
		}

		[Fact]
		public void PortMappingsAreAddedReadConflictingAndDeleted()
		{
			CpWANIPConnectionService service = Discover();
			Assert.Contains("ExternalIPAddress", Array.ConvertAll(service.GetUPnPService().GetStateVariables(), v => v.Name));
			// Recorded before adding, so the count check below is relative and holds whatever
			// mappings the device already has.
			ushort before = service.PortMappingNumberOfEntries;

			service.Sync_AddPortMapping("", 18086, Protocol.TCP, 8086, "10.1.1.6", true, "TestMapping", 60);
			// Same external port and protocol but another internal client, so the device must
			// refuse the add with 718, ConflictInMappingEntry, rather than overwrite the entry.
			UPnPInvokeException conflict = Assert.Throws<UPnPInvokeException>(() =>
				service.Sync_AddPortMapping("", 18086, Protocol.TCP, 8086, "10.1.1.7", true, "TestMapping", 60));
			Assert.Equal(718, conflict.UPNP.ErrorCode);
			Assert.Equal("ConflictInMappingEntry", conflict.UPNP.ErrorDescription);
			// Only the first add counts: with, say, 2 entries before, 3 are expected, which shows
			// the rejected add left no entry.
			Assert.Equal(before + 1, service.PortMappingNumberOfEntries);

			ushort internalPort; string client; bool enabled; string description; uint lease;
			service.Sync_GetSpecificPortMappingEntry("", 18086, Protocol.TCP, out internalPort, out client, out enabled, out description, out lease);
			Assert.Equal(8086, internalPort);
			Assert.Equal("10.1.1.6", client);
			Assert.Equal("TestMapping", description);

			service.Sync_DeletePortMapping("", 18086, Protocol.TCP);
			// After the delete, the same lookup must fail, with the code the device gives for a
			// mapping that is no longer there.
			UPnPInvokeException missing = Assert.Throws<UPnPInvokeException>(() =>
				service.Sync_GetSpecificPortMappingEntry("", 18086, Protocol.TCP, out internalPort, out client, out enabled, out description, out lease));
			Assert.Equal(714, missing.UPNP.ErrorCode);
		}

		[Fact]
		public void AsyncCallsReachTheirResultOrErrorHandler()
		{
			CpWANIPConnectionService service = Discover();
			string address = null;
			UPnPInvokeException error = null;
			ManualResetEvent done = new ManualResetEvent(false);
			// The delegate stores the address and sets done, and the address it reports must match
			// the ExternalIPAddress property.
			service.GetExternalIPAddress(null, delegate(CpWANIPConnectionService sender, string a, UPnPInvokeException e, object tag) { address = a; done.Set(); });
			Assert.True(done.WaitOne(5000));
			Assert.Equal(service.ExternalIPAddress, address);

			// Reset so the next wait blocks until this call's own delegate runs, not on the
			// earlier signal.
			done.Reset();
			// Port 18087 is never mapped, so the delete fails and the error arrives in the
			// delegate instead of being thrown.
			service.DeletePortMapping("", 18087, Protocol.UDP, "tag", delegate(CpWANIPConnectionService sender, string host, ushort port, Protocol protocol, UPnPInvokeException e, object tag) { error = e; done.Set(); });
			Assert.True(done.WaitOne(5000));
			Assert.Equal(714, error.UPNP.ErrorCode);

			// An unspecified protocol reaches the error handler too.
			error = null;
			done.Reset();
			// _UNSPECIFIED_ goes down the same path, and for an unmapped port the device's error
			// must reach the delegate.
			service.DeletePortMapping("", 18087, Protocol._UNSPECIFIED_, null, delegate(CpWANIPConnectionService sender, string host, ushort port, Protocol protocol, UPnPInvokeException e, object tag) { error = e; done.Set(); });
			Assert.True(done.WaitOne(5000));
			Assert.Equal(714, error.UPNP.ErrorCode);
			error = null;
			done.Reset();
			service.GetSpecificPortMappingEntry("", 18087, Protocol._UNSPECIFIED_, null, delegate(CpWANIPConnectionService sender, string host, ushort port, Protocol protocol, ushort internalPort, string client, bool enabled, string description, uint lease, UPnPInvokeException e, object tag) { error = e; done.Set(); });
			Assert.True(done.WaitOne(5000));
			Assert.Equal(714, error.UPNP.ErrorCode);
			// Adds a mapping with the unspecified protocol first, so the asynchronous add below
			// conflicts with it and must report 718 through its delegate.
			service.Sync_AddPortMapping("", 18088, Protocol._UNSPECIFIED_, 8086, "10.1.1.6", true, "TestMapping", 60);
			error = null;
			done.Reset();
			service.AddPortMapping("", 18088, Protocol._UNSPECIFIED_, 8086, "10.1.1.7", true, "TestMapping", 60, null, delegate(CpWANIPConnectionService sender, string host, ushort port, Protocol protocol, ushort internalPort, string client, bool enabled, string description, uint lease, UPnPInvokeException e, object tag) { error = e; done.Set(); });
			Assert.True(done.WaitOne(5000));
			Assert.Equal(718, error.UPNP.ErrorCode);
			// Removes the mapping so repeated runs start from the same entry count.
			service.Sync_DeletePortMapping("", 18088, Protocol._UNSPECIFIED_);
		}
	}
}
