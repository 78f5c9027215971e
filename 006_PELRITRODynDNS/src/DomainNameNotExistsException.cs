/*
 * Raised for server return code 0303; EmbeddableService responds by setting usedynamicdns to false
 * in the registry.
 */
using System;

namespace PELRITRO.DynDNS
{
	public class DomainNameNotExistsException : ApplicationException
	{
		public DomainNameNotExistsException(string msg, System.Exception innerException) : base(msg, innerException) {}
		public DomainNameNotExistsException(string msg) : base(msg) {}
	}
}
