using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Qframework.Common.Configuration;

namespace Qframework.Common.Security.Cryptography
{
	/// <summary>
	/// Encrypts the secrets the platform stores or hands out (such as directory passwords) with the
	/// installation's "qframe" security key: AES-256 in CBC mode, the result in base64 as IV followed
	/// by the cipher text.
	/// </summary>
	public static class EncryptionHelper
	{
		private const string KeyName = "qframe";

		public static string EncryptToString(string plainText)
		{
			using (Aes aes = CreateAes())
			{
				aes.GenerateIV();
				using (ICryptoTransform encryptor = aes.CreateEncryptor())
				using (MemoryStream output = new MemoryStream())
				{
					output.Write(aes.IV, 0, aes.IV.Length);
					byte[] data = Encoding.UTF8.GetBytes(plainText);
					byte[] cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
					output.Write(cipher, 0, cipher.Length);
					return Convert.ToBase64String(output.ToArray());
				}
			}
		}

		public static string DecryptToString(string encryptedText)
		{
			byte[] data = Convert.FromBase64String(encryptedText);
			using (Aes aes = CreateAes())
			{
				byte[] iv = new byte[aes.BlockSize / 8];
				Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
				aes.IV = iv;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
					return Encoding.UTF8.GetString(plain);
				}
			}
		}

		/// <summary>
		/// The text of a value encrypted with the installation key, such as the token of an older
		/// guest-task link; null when the value is not one.
		/// </summary>
		public static string DecryptToStringWithKey(this string encryptedText)
		{
			if (string.IsNullOrEmpty(encryptedText))
			{
				return null;
			}

			try
			{
				return DecryptToString(encryptedText);
			}
			catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentException)
			{
				return null;
			}
		}

		private static Aes CreateAes()
		{
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			using (SHA256 sha = SHA256.Create())
			{
				aes.Key = sha.ComputeHash(SystemConfiguration.Instance.GetSecurityKey(KeyName));
			}
			return aes;
		}
	}
}
