using System;
using System.Security.Cryptography;
using System.Text;

namespace Qframework.Common.Security.Cryptography
{
	/// <summary>
	/// Protects secrets stored in configuration with the machine's data protection key.
	/// </summary>
	public static class DataProtectionHelper
	{
		public static string UnprotectData(string protectedData)
		{
			byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(protectedData), null, DataProtectionScope.LocalMachine);
			return Encoding.UTF8.GetString(data);
		}
	}
}
