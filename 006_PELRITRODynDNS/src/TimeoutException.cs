/*
 * Thrown when a Client request passes its 10-second timeout; handled like any ConnectionException.
 */
using System;

namespace PELRITRO.DynDNS
{
	public class TimeoutException : ConnectionException
	{
		public TimeoutException(string msg, System.Exception innerException) : base(msg, innerException) {}
		public TimeoutException(string msg) : base(msg) {}
	}
}
