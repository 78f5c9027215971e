/*
 * GetIPAddress wraps URL and server protocol errors in this; Run records its message as a
 * connection failure.
 */
using System;

namespace PELRITRO.DynDNS
{
	public class IPAddressDetectionException : ApplicationException
	{
		public IPAddressDetectionException(string msg, System.Exception innerException) : base(msg, innerException) {}
		public IPAddressDetectionException(string msg) : base(msg) {}
	}
}
