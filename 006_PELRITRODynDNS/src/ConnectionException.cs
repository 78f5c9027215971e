/*
 * Client's error for network failures; catching it also catches TimeoutException and
 * UnauthorizedException, which derive from it.
 */
using System;

namespace PELRITRO.DynDNS
{
	public class ConnectionException : ApplicationException
	{
		public ConnectionException(string msg, System.Exception innerException) : base(msg, innerException) {}
		public ConnectionException(string msg) : base(msg) {}
	}
}
