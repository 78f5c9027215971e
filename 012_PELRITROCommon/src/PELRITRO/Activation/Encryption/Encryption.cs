using System;
using System.Security.Cryptography;
using System.Text;

namespace PELRITRO.Activation.Encryption
{
	/// <summary>
	/// Encrypts the values kept in the registry with the machine's data protection, so that no key
	/// stands in the code.
	/// </summary>
	public class Encryption
	{
		public static string Encrypt(string plainText)
		{
			byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.LocalMachine);
			return Convert.ToBase64String(data);
		}

		public static string Decrypt(string cipherText)
		{
			byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(cipherText), null, DataProtectionScope.LocalMachine);
			return Encoding.UTF8.GetString(data);
		}
	}
}
