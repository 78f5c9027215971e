/*
 * Carries server protocol errors and invalid-URL failures; Generate throws it for every code
 * except 0303.
 */
using System;

namespace PELRITRO.DynDNS
{
	public class DynDNSException : ApplicationException
	{
		public DynDNSException(string msg, System.Exception innerException) : base(msg, innerException) {}
		public DynDNSException(string msg) : base(msg) {}
	}
}
