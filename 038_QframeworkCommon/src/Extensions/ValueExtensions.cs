using System.Globalization;
using Qframework.Common.Properties;

namespace Qframework.Common.Extensions
{
	/// <summary>
	/// Comparisons and texts of simple values the sites' pickers and lists show.
	/// </summary>
	public static class ValueExtensions
	{
		/// <summary>
		/// Whether the text holds the value, whatever the case; a null value is held by any text.
		/// </summary>
		public static bool InsensitiveContains(this string text, string value)
		{
			return value == null || (text != null && CultureInfo.CurrentCulture.CompareInfo.IndexOf(text, value, CompareOptions.IgnoreCase) >= 0);
		}

		/// <summary>
		/// The localized text of a yes/no value.
		/// </summary>
		public static string GetStringLocalized(this bool value)
		{
			return value ? Resources.True : Resources.False;
		}
	}
}
