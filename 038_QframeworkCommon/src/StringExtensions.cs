using System.Linq;

namespace Qframework.Common
{
	/// <summary>
	/// String helpers used by the code generators.
	/// </summary>
	public static class StringExtensions
	{
		/// <summary>
		/// Keeps only letters, digits and underscores, so the text can serve as an identifier:
		/// "api.example.com/v1/orders" becomes "apiexamplecomv1orders".
		/// </summary>
		public static string RemoveSymbols(this string value)
		{
			return value == null ? null : new string(value.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
		}
	}
}
