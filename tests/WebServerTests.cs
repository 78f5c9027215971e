/*
 * Tests PELRITRO.WebServer.Server hosting several ASP.NET apps on one port, and the ctappserver
 * console start. Each test has a root folder, and NATUPNP_ROUTER_FILE names router.txt inside it.
 * WebApp builds an app folder whose Default.aspx prints the app's name and application path, plus
 * a static file and, optionally, an init.aspx that writes initialized.txt. Get returns a body and
 * throws on error statuses, while Ask returns any response without following redirects. The
 * console tests start a Stubs.DynDns DynDnsService and pass its port in the installation settings.
 * They then run Main with /console and check the served page, the init page, the DNS update, the
 * port mapping and the server log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using PELRITRO.WebServer;
using Stubs.DynDns;
using Xunit;

namespace Tests
{
	public class WebServerTests : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "pelritro-web-" + Guid.NewGuid().ToString("N"));
		readonly string router;

		public WebServerTests()
		{
			router = Path.Combine(root, "router.txt");
			Environment.SetEnvironmentVariable("NATUPNP_ROUTER_FILE", router);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("NATUPNP_ROUTER_FILE", null);
			Directory.Delete(root, true);
		}

		string WebApp(string name, bool withInitPage)
		{
			string dir = Path.Combine(root, name);
			Directory.CreateDirectory(dir);
			// Renders, for example, "app one at /one" when served under the virtual path /one.
			File.WriteAllText(Path.Combine(dir, "Default.aspx"), "<%@ Page Language=\"C#\" %>app <%= \"" + name + "\" %> at <%= Request.ApplicationPath %>");
			File.WriteAllText(Path.Combine(dir, "file.txt"), "static " + name);
			if (withInitPage)
				File.WriteAllText(Path.Combine(dir, "init.aspx"), "<%@ Page Language=\"C#\" %><% System.IO.File.WriteAllText(Server.MapPath(\"~/initialized.txt\"), \"yes\"); %>");
			return dir;
		}

		static string Get(string url)
		{
			using (WebClient client = new WebClient())
				return client.DownloadString(url);
		}

		static HttpWebResponse Ask(string url)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.AllowAutoRedirect = false;
			// GetResponse throws a WebException on error statuses such as 404; its Response still
			// carries the status, so it is returned instead.
			try { return (HttpWebResponse)request.GetResponse(); }
			catch (WebException e) { return (HttpWebResponse)e.Response; }
		}

		[Fact]
		public void AppsShareOnePortByVirtualPath()
		{
			int port = Installation.FreePort();
			// Both servers use the same port and are told apart only by virtual path.
			new Server(port, "/one", WebApp("one", false)).Start();
			new Server(port, "/two", WebApp("two", false)).Start();
			// RootRedirectUrl is static, so it applies to every server; a request for "/" answers
			// 302 Found to it.
			Server.RootRedirectUrl = "http://127.0.0.1:" + port + "/two/";
			string url = "http://127.0.0.1:" + port;

			Assert.Equal("app one at /one", Get(url + "/one/Default.aspx"));
			Assert.Equal("app two at /two", Get(url + "/two/Default.aspx"));
			Assert.Equal("static two", Get(url + "/two/file.txt"));
			using (HttpWebResponse root = Ask(url + "/"))
			{
				Assert.Equal(HttpStatusCode.Found, root.StatusCode);
				Assert.Equal(Server.RootRedirectUrl, root.Headers["Location"]);
			}
			// A path under no registered app answers 404.
			using (HttpWebResponse missing = Ask(url + "/three/Default.aspx"))
				Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
		}

		[Fact]
		public void ConsoleStartsAppsInitUrlPortMappingAndDynamicDns()
		{
			int port = Installation.FreePort();
			// Started on port 0; the port actually used is read from dyndns.Port after Start.
			DynDnsService dyndns = new DynDnsService(0, "testuser:PASSWORD_PLACEHOLDER", new[] { "default=myhost.example" });
			dyndns.Start();
			string app = WebApp("es", true);
			var settings = new Dictionary<string, string> { { "port", port.ToString() }, { "webapp", app }, { "dyndnsport", dyndns.Port.ToString() } };
			using (Installation installation = new Installation(settings))
			{
				// The DNS service is stopped in finally so a failed assertion does not leave it
				// running.
				try
				{
					// Main returns while the apps are still being served, so the requests below
					// reach them.
					Installation.RunMain("PELRITRO.WebServer.WebServerService, ctappserver", "/console");
					Assert.Equal("app es at /es", Get("http://127.0.0.1:" + port + "/es/Default.aspx"));
					// The init page was requested during startup.
					Assert.True(File.Exists(Path.Combine(app, "initialized.txt")));
					Assert.Equal("127.0.0.1", dyndns.AddressOf("myhost.example"));
					// A mapping line beginning "<port> TCP <port> " was written to the router
					// file.
					Assert.Contains(port + " TCP " + port + " ", File.ReadAllText(router));
					string log = File.ReadAllText(Path.Combine(installation.Root, "Web Server", "server.log"));
					Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d DravoNor App Server starting up", log);
				}
				finally { dyndns.Stop(); }
			}
		}

		[Fact]
		public void FailingInitUrlIsLoggedAndDynamicDnsCanBeOff()
		{
			int port = Installation.FreePort();
			DynDnsService dyndns = new DynDnsService(0, "testuser:PASSWORD_PLACEHOLDER", new[] { "default=myhost.example" });
			dyndns.Start();
			// No init page this time, and usedynamicdns is "False", so no DNS update should be
			// sent.
			var settings = new Dictionary<string, string> { { "port", port.ToString() }, { "webapp", WebApp("es", false) }, { "dyndnsport", dyndns.Port.ToString() }, { "usedynamicdns", "False" } };
			using (Installation installation = new Installation(settings))
			{
				try
				{
					Installation.RunMain("PELRITRO.WebServer.WebServerService, ctappserver", "/console");
					Assert.Equal("app es at /es", Get("http://127.0.0.1:" + port + "/es/Default.aspx"));
					// Null means the service never received an address for the host.
					Assert.Null(dyndns.AddressOf("myhost.example"));
					// The request to the missing init page answered 404, and that was written to
					// the server log.
					Assert.Contains("404", File.ReadAllText(Path.Combine(installation.Root, "Web Server", "server.log")));
				}
				finally { dyndns.Stop(); }
			}
		}
	}
}
