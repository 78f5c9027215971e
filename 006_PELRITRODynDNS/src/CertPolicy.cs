/*
 * Accepts a server certificate only when the validation problem code passed in is zero.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace PELRITRO.DynDNS
{
	public class CertPolicy: ICertificatePolicy
	{
		public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest request, int problem)
		{
			return problem == 0;
		}
	}
}
