using System;
using System.Globalization;
using System.Security.Cryptography;

namespace Qframework.Common.Security.Cryptography
{
	/// <summary>
	/// Stores passwords as "pbkdf2-sha1$iterations$salt$hash" (salt and hash in base64) and checks a
	/// password against such a value.
	/// </summary>
	public static class PasswordHasher
	{
		private const string Scheme = "pbkdf2-sha1";

		public static bool Verify(string password, string storedHash)
		{
			string[] parts = (storedHash ?? string.Empty).Split('$');
			if (parts.Length != 4 || parts[0] != Scheme || password == null)
				return false;
			byte[] salt = Convert.FromBase64String(parts[2]);
			byte[] expected = Convert.FromBase64String(parts[3]);
			using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, int.Parse(parts[1], CultureInfo.InvariantCulture)))
			{
				byte[] actual = pbkdf2.GetBytes(expected.Length);
				int difference = 0;
				for (int i = 0; i < expected.Length; i++)
					difference |= expected[i] ^ actual[i];
				return difference == 0;
			}
		}
	}
}
