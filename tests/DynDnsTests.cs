/*
 * Tests the dynamic DNS client and EmbeddableService against a local DynDnsService stub, which
 * each test instance creates and starts. The stub knows two sites and one account. Each test gets
 * a freshly emptied registry key under LocalMachine, where EmbeddableService keeps its state, and
 * Dispose stops the stub.
 */
using System;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using PELRITRO.DynDNS;
using Stubs.DynDns;
using Xunit;

namespace Tests
{
	public class DynDnsTests : IDisposable
	{
		const string Key = @"SOFTWARE\Tests\dyndns";
		/// <summary>
		/// Each site entry is a name, then = and a comma-separated list of its domains.
		/// </summary>
		readonly DynDnsService service = new DynDnsService(0, "user:secret", new[] { "default=a.example,b.example", "other=c.example" });
		readonly NetworkCredential credential = new NetworkCredential("user", "secret");
		readonly string url;

		public DynDnsTests()
		{
			service.Start();
			// The stub is built with port 0, and the port it ends up using is read back from Port
			// after Start.
			url = "http://127.0.0.1:" + service.Port + "/dyndns/";
			// Passing false means a missing key is not an error, so every test starts from an
			// empty key.
			Registry.LocalMachine.DeleteSubKeyTree(Key, false);
			Registry.LocalMachine.CreateSubKey(Key).Close();
		}

		public void Dispose() { service.Stop(); }

		[Fact]
		public void UpdateByHostAndBySite()
		{
			// An update by host maps only c.example, so a.example stays unset until the update of
			// the default site, which maps b.example as well.
			Assert.Equal("127.0.0.1", Client.Update(url + "update", null, "c.example", credential, null));
			Assert.Null(service.AddressOf("a.example"));
			Assert.Equal("127.0.0.1", Client.Update(url + "update", "default", credential, null));
			Assert.Equal("127.0.0.1", service.AddressOf("b.example"));
		}

		[Fact]
		public void GetIPAddressAsksTheServerOnlyForO1Remote()
		{
			Assert.Equal("127.0.0.1", Client.GetIPAddress(url + "getip", IPDetectionMethods.O1Remote, credential, null));
			Assert.Throws<UnauthorizedException>(() => Client.GetIPAddress(url + "getip", IPDetectionMethods.O1Remote, new NetworkCredential("user", "wrong"), null));
			// Local finds the address without asking the server, so even a URL nothing listens on
			// still yields one.
			Assert.NotNull(Client.GetIPAddress("http://127.0.0.1:1/", IPDetectionMethods.Local, credential, null));
		}

		[Fact]
		public void GetAddressMappingsDecodesSites()
		{
			Client.Update(url + "update", "default", credential, null);
			// One mapping per site, default first, carrying the address set by the update above.
			AddressMapping[] mappings = Client.GetAddressMappings(url + "mappings", credential, null);
			Assert.Equal(2, mappings.Length);
			Assert.Equal("default", mappings[0].Site);
			Assert.Equal("127.0.0.1", mappings[0].IPAddress);
			Assert.Equal(new[] { "a.example", "b.example" }, mappings[0].Domains);
			// A malformed answer is taken as an error code.
			DynDNSException e = Assert.Throws<DynDNSException>(() => Client.GetAddressMappings(url + "update?site=", credential, null));
			// An empty site makes the server answer with an error line, which becomes a
			// DynDNSException carrying the server's message.
			Assert.Equal("Site not specified.", e.Message);
		}

		[Fact]
		public void ErrorAnswersBecomeExceptions()
		{
			Assert.Throws<UnauthorizedException>(() => Client.Update(url + "update", "default", new NetworkCredential("user", "wrong"), null));
			Assert.Throws<DomainNameNotExistsException>(() => Client.Update(url + "update", null, "unknown.example", credential, null));
			DynDNSException e = Assert.Throws<DynDNSException>(() => Client.Update(url + "update", "nosuchsite", credential, null));
			Assert.Equal("Site not found.", e.Message);
			// Nothing listens on port 1 here, so the failed connection becomes a
			// ConnectionException.
			Assert.Throws<ConnectionException>(() => Client.Update("http://127.0.0.1:1/update", "default", credential, null));
		}

		[Fact]
		public void EmbeddableServiceStartStoresAddressAndTime()
		{
			// Start must detect and update before returning, since the stored address and
			// lastupdatetime are checked right after Stop.
			using (EmbeddableService s = new EmbeddableService("user", "secret", "a.example", IPDetectionMethods.O1Remote, 0, url + "getip", url + "update", Key))
			{
				s.Start();
				s.Stop();
				Assert.Equal("127.0.0.1", s.GetStoredIPAddress());
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Key))
					Assert.NotNull(key.GetValue("lastupdatetime"));
			}
			// A start that cannot connect still leaves its timer to detect and try again.
			using (EmbeddableService s = new EmbeddableService("user", "secret", "a.example", IPDetectionMethods.Local, 100, url + "getip", "http://127.0.0.1:1/update", Key))
			{
				// The update URL cannot connect, yet within the one-second wait the timer still
				// runs detection and writes lastdetecttime.
				s.Start();
				Thread.Sleep(1000);
				s.Stop();
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Key))
					Assert.NotNull(key.GetValue("lastdetecttime"));
			}
		}

		[Fact]
		public void RunWithUnknownDomainTurnsDynamicDnsOff()
		{
			using (EmbeddableService s = new EmbeddableService("user", "secret", "gone.example", IPDetectionMethods.O1Remote, 0, url + "getip", url + "update", Key))
			{
				// Calls Run directly, as a timer would. The stub does not know gone.example, so
				// the failed update must turn usedynamicdns and connectsuccess to False.
				s.Run(null, null);
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Key))
				{
					Assert.Equal("False", key.GetValue("usedynamicdns"));
					Assert.Equal("False", key.GetValue("connectsuccess"));
					Assert.NotNull(key.GetValue("lastdetecttime"));
				}
			}
		}
	}
}
