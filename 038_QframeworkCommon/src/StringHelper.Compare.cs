using System.Globalization;

namespace Qframework.Common
{
	/// <summary>
	/// Text comparisons that can ignore case and accents.
	/// </summary>
	public static partial class StringHelper
	{
		/// <summary>
		/// Whether value stands in text; a null text contains nothing, an empty value is in any text.
		/// </summary>
		public static bool Contains(string text, string value, bool caseSensitive, bool accentSensitive)
		{
			if (text == null)
				return false;
			CompareOptions options = CompareOptions.None;
			if (!caseSensitive)
				options |= CompareOptions.IgnoreCase;
			if (!accentSensitive)
				options |= CompareOptions.IgnoreNonSpace;
			return CultureInfo.InvariantCulture.CompareInfo.IndexOf(text, value ?? string.Empty, options) >= 0;
		}
	}
}
