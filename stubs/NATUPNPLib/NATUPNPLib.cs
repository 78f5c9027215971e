// Stand-in for NATUPNPLib, the Windows NAT traversal COM library, and the UPnP router behind it
// (a device). The router's static port mapping table is kept in a small text file, so that every
// program on this machine sees the same router: its path is the environment variable
// NATUPNP_ROUTER_FILE, by default natupnp-router.txt in the temp folder; NATUPNP_ROUTER_FILE=none
// means there is no UPnP router. One mapping a line:
//   externalPort protocol internalPort internalClient enabled description
// Only the members that MappingUpdater calls are here.
using System;
using System.Collections;
using System.IO;

namespace NATUPNPLib
{
	public class UPnPNATClass
	{
		/// <summary>
		/// The router's static port mappings, or null where there is no UPnP router.
		/// </summary>
		public PortMappingCollection StaticPortMappingCollection
		{
			get
			{
				string file = Environment.GetEnvironmentVariable("NATUPNP_ROUTER_FILE");
				if (file == "none")
					return null;
				return new PortMappingCollection(string.IsNullOrEmpty(file) ? Path.Combine(Path.GetTempPath(), "natupnp-router.txt") : file);
			}
		}
	}

	public class StaticPortMapping
	{
		public int ExternalPort;
		public string Protocol;
		public int InternalPort;
		public string InternalClient;
		public bool Enabled;
		public string Description;
	}

	public class PortMappingCollection : IEnumerable
	{
		private readonly string file;

		internal PortMappingCollection(string file)
		{
			this.file = file;
		}

		private ArrayList Read()
		{
			ArrayList mappings = new ArrayList();
			if (!File.Exists(file))
				return mappings;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] fields = line.Split(new char[] { ' ' }, 6);
				if (fields.Length < 6)
					continue;
				StaticPortMapping mapping = new StaticPortMapping();
				mapping.ExternalPort = int.Parse(fields[0]);
				mapping.Protocol = fields[1];
				mapping.InternalPort = int.Parse(fields[2]);
				mapping.InternalClient = fields[3];
				mapping.Enabled = bool.Parse(fields[4]);
				mapping.Description = fields[5];
				mappings.Add(mapping);
			}
			return mappings;
		}

		private void Write(ArrayList mappings)
		{
			ArrayList lines = new ArrayList();
			foreach (StaticPortMapping m in mappings)
				lines.Add(m.ExternalPort + " " + m.Protocol + " " + m.InternalPort + " " + m.InternalClient + " " + m.Enabled + " " + m.Description);
			File.WriteAllLines(file, (string[])lines.ToArray(typeof(string)));
		}

		public int Count
		{
			get { return Read().Count; }
		}

		/// <summary>
		/// The mapping of an external port and protocol, or null when there is none.
		/// </summary>
		public StaticPortMapping this[int externalPort, string protocol]
		{
			get
			{
				foreach (StaticPortMapping m in Read())
					if (m.ExternalPort == externalPort && m.Protocol == protocol)
						return m;
				return null;
			}
		}

		public StaticPortMapping Add(int externalPort, string protocol, int internalPort, string internalClient, bool enabled, string description)
		{
			if (this[externalPort, protocol] != null)
				throw new InvalidOperationException("The router holds a mapping of port " + externalPort + " " + protocol + " already.");
			ArrayList mappings = Read();
			StaticPortMapping mapping = new StaticPortMapping();
			mapping.ExternalPort = externalPort;
			mapping.Protocol = protocol;
			mapping.InternalPort = internalPort;
			mapping.InternalClient = internalClient;
			mapping.Enabled = enabled;
			mapping.Description = description;
			mappings.Add(mapping);
			Write(mappings);
			return mapping;
		}

		public void Remove(int externalPort, string protocol)
		{
			ArrayList mappings = Read();
			foreach (StaticPortMapping m in mappings)
			{
				if (m.ExternalPort == externalPort && m.Protocol == protocol)
				{
					mappings.Remove(m);
					Write(mappings);
					return;
				}
			}
			throw new ArgumentException("The router holds no mapping of port " + externalPort + " " + protocol + ".");
		}

		public IEnumerator GetEnumerator()
		{
			return Read().GetEnumerator();
		}
	}
}
