using System;
using System.Security.Cryptography;
using System.Text;

namespace Qframework.Common.Security.Cryptography
{
	/// <summary>
	/// Decrypts what a page encrypted with the installation's RSA public key (the passwords typed in the
	/// designer's connection tests): the private key stays in the machine's "qframe" key container, the
	/// text is base64 of the OAEP-padded cipher.
	/// </summary>
	public static class RSAEncryptionHelper
	{
		private const string KeyContainerName = "qframe";

		public static string DecryptToString(string encryptedText)
		{
			using (var rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = KeyContainerName, Flags = CspProviderFlags.UseMachineKeyStore }))
			{
				return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(encryptedText), true));
			}
		}
	}
}
