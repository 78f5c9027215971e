// Stand-in for the dynamic DNS service that PELRITRO.DynDNS.Client talks to. It is not the
// service itself: a small HTTP server on 127.0.0.1 with one account and a table of sites and
// host names, enough for the client's update, get-IP and mappings calls.
// Start: DynDnsService.exe PORT USER:PASSWORD SITE=HOST1,HOST2 [SITE=HOST ...]
// It also answers requests sent to it as an HTTP proxy (absolute URI in the request line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.DynDns
{
	public class DynDnsService
	{
		private readonly TcpListener listener;
		private readonly string account;
		// site -> host names; host name -> assigned address
		private readonly Dictionary<string, string[]> sites = new Dictionary<string, string[]>();
		private readonly Dictionary<string, string> addresses = new Dictionary<string, string>();

		public DynDnsService(int port, string account, string[] siteHosts)
		{
			this.account = account;
			foreach (string entry in siteHosts)
			{
				string[] parts = entry.Split('=');
				sites[parts[0]] = parts[1].Split(',');
			}
			listener = new TcpListener(IPAddress.Loopback, port);
		}

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		public string AddressOf(string host)
		{
			lock (addresses) return addresses.ContainsKey(host) ? addresses[host] : null;
		}

		public void Start()
		{
			listener.Start();
			Thread t = new Thread(Accept);
			t.IsBackground = true;
			t.Start();
		}

		public void Stop() { listener.Stop(); }

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
				string authorization = null;
				string line;
				while (!string.IsNullOrEmpty(line = reader.ReadLine()))
					if (line.StartsWith("Authorization:", StringComparison.OrdinalIgnoreCase))
						authorization = line.Substring(14).Trim();
				string target = requestLine.Length > 1 ? requestLine[1] : "/";
				if (target.StartsWith("http://"))
					target = new Uri(target).PathAndQuery;
				string caller = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
				int status;
				string body = Answer(target, authorization, caller, out status);
				byte[] content = Encoding.ASCII.GetBytes(body + "\r\n");
				// Every answer closes the connection, so each connection carries one request,
				// whereas HTTP/1.1 keeps a connection open for more requests by default.
				string head = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : status == 401 ? "Unauthorized" : "Bad Request") + "\r\n" +
					(status == 401 ? "WWW-Authenticate: Basic realm=\"dyndns\"\r\n" : "") +
					"Content-Type: text/plain\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
				byte[] headBytes = Encoding.ASCII.GetBytes(head);
				stream.Write(headBytes, 0, headBytes.Length);
				stream.Write(content, 0, content.Length);
			}
		}

		private string Answer(string target, string authorization, string caller, out int status)
		{
			status = 401;
			if (authorization == null || !authorization.StartsWith("Basic ") ||
				Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))) != account)
				return "Unauthorized";
			status = 200;
			int q = target.IndexOf('?');
			string path = q < 0 ? target : target.Substring(0, q);
			Dictionary<string, string> query = new Dictionary<string, string>();
			if (q >= 0)
				foreach (string pair in target.Substring(q + 1).Split('&'))
				{
					int eq = pair.IndexOf('=');
					if (eq > 0) query[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
				}
			if (path.EndsWith("/getip"))
				return caller;
			if (path.EndsWith("/mappings"))
				return Mappings();
			if (!path.EndsWith("/update"))
			{
				status = 400;
				return "0102";
			}
			status = 400;
			string[] hosts;
			if (query.ContainsKey("domainName"))
			{
				string host = query["domainName"];
				if (host == "") return "0302";
				if (FindSite(host) == null) return "0303";
				hosts = new string[] { host };
			}
			else if (query.ContainsKey("site"))
			{
				if (query["site"] == "") return "0300";
				if (!sites.TryGetValue(query["site"], out hosts)) return "0301";
			}
			else
				return "0300";
			lock (addresses)
				foreach (string host in hosts)
					addresses[host] = caller;
			status = 200;
			return caller;
		}

		private string FindSite(string host)
		{
			foreach (KeyValuePair<string, string[]> site in sites)
				if (Array.IndexOf(site.Value, host) >= 0)
					return site.Key;
			return null;
		}

		private string Mappings()
		{
			List<string> entries = new List<string>();
			lock (addresses)
				foreach (KeyValuePair<string, string[]> site in sites)
				{
					string address = AddressOf(site.Value[0]) ?? "";
					entries.Add(site.Key + "/" + address + "/" + string.Join(";", site.Value));
				}
			return string.Join("|", entries.ToArray());
		}

		public static void Main(string[] args)
		{
			string[] siteHosts = new string[args.Length - 2];
			Array.Copy(args, 2, siteHosts, 0, siteHosts.Length);
			DynDnsService service = new DynDnsService(int.Parse(args[0]), args[1], siteHosts);
			service.Start();
			Console.WriteLine("Dynamic DNS stand-in listening on 127.0.0.1:" + service.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
