/*
 * Thrown on HTTP 401 responses; EmbeddableService then disables dynamic DNS and shows an account
 * warning.
 */
using System;

namespace PELRITRO.DynDNS
{
	public class UnauthorizedException : ConnectionException
	{
		public UnauthorizedException(string msg, System.Exception innerException) : base(msg, innerException) {}
		public UnauthorizedException(string msg) : base(msg) {}
	}
}
