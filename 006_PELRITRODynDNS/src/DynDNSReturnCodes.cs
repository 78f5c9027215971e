using System;

namespace PELRITRO.DynDNS
{
	/// <summary>
	/// Return codes received from a Dynamic DNS Service. Client software
	/// should use these variables to determine the return message received and generates
	/// the appropriate 'Exception' and it's associated message.
	/// </summary>
	public class DynDNSReturnCodes
	{
		/// <summary>
		/// Four-digit codes compared as strings against the first response line. These are mutable
		/// statics, not constants.
		/// </summary>
		public static string CLIENT_ADDRESS_ERROR = "0100";
		public static string NO_METHOD_SPECIFIED = "0101";
		public static string NO_SUCH_METHOD = "0102";
		/// <summary>
		/// INTERNAL_ERROR and DOWN_FOR_MAINTENANCE get no friendly text in Generate; their raw code
		/// becomes the message.
		/// </summary>
		public static string INTERNAL_ERROR = "0200";
		public static string DOWN_FOR_MAINTENANCE = "0201";
		public static string SITE_NOT_SPECIFIED = "0300";
		public static string SITE_NOT_FOUND = "0301";
		public static string DOMAIN_NAME_NOT_SPECIFIED = "0302";
		public static string DOMAIN_NAME_NOTEXISTS = "0303";
	}
}
