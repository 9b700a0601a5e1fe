using System.Text.RegularExpressions;

namespace Qframework.Common
{
	/// <summary>
	/// Checks e-mail addresses entered for users, senders and integrations.
	/// </summary>
	public static class EmailHelper
	{
		private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$", RegexOptions.Compiled);

		/// <summary>
		/// True for one address of the form local@domain.tld; false for null, empty text or
		/// anything else.
		/// </summary>
		public static bool IsValidEmail(string email)
		{
			return !string.IsNullOrWhiteSpace(email) && EmailRegex.IsMatch(email.Trim());
		}
	}
}
