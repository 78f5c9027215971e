namespace PELRITRO.DynDNS
{
	/// <summary>
	/// Generates the appropriate exception for the return code.
	/// Also prepares the appropriate message associated with the exception.
	/// </summary>
	public class DynDNSExceptionGenerator
	{
		/// <summary>
		/// Generates the appropriate exception for the given return tokens.
		/// </summary>
		/// <param name="response">The unparsed tokens returned by the server.</param>
		/// <exception cref="DynDNSException">
		/// Thrown when the code is not 0303</exception>
		/// <exception cref="DomainNameNotExistsException">Thrown when the code is 0303</exception>
		public static void Generate(string response)
		{
			string errorMsg = response;

			if(response == DynDNSReturnCodes.CLIENT_ADDRESS_ERROR)
				errorMsg = "Client Address Error.";
			else if(response == DynDNSReturnCodes.DOMAIN_NAME_NOT_SPECIFIED)
				errorMsg = "Domain name not specified.";
			else if(response == DynDNSReturnCodes.SITE_NOT_FOUND)
				errorMsg = "Site not found.";
			else if(response == DynDNSReturnCodes.SITE_NOT_SPECIFIED)
				errorMsg = "Site not specified.";
			else if(response == DynDNSReturnCodes.NO_METHOD_SPECIFIED)
				errorMsg = "No method specified.";
			else if(response == DynDNSReturnCodes.NO_SUCH_METHOD)
				errorMsg = "No such method.";
			else if(response == DynDNSReturnCodes.DOMAIN_NAME_NOTEXISTS)
			{
				// 0303 is singled out so callers can disable updating for a missing domain.
				errorMsg = "Domain name does not exist";
				throw new DomainNameNotExistsException(errorMsg);
			}


			throw new DynDNSException(errorMsg);
		}
	}
}
