using System;
using System.Globalization;

namespace Qframework.Common.DataLayer
{
	/// <summary>
	/// Values written into the text of a command as SQL literals, for the statements that build
	/// their text instead of taking parameters.
	/// </summary>
	public static partial class DataAccessHelper
	{
		/// <summary>
		/// The text with its quotes doubled, to stand between quotes; a null text is empty.
		/// </summary>
		public static string StringClean(string value)
		{
			return (value ?? string.Empty).Replace("'", "''");
		}

		/// <summary>
		/// The text cut to maxLength characters, with its quotes doubled.
		/// </summary>
		public static string StringClean(string value, int maxLength)
		{
			value = value ?? string.Empty;
			return StringClean(value.Length > maxLength ? value.Substring(0, maxLength) : value);
		}

		/// <summary>
		/// The date and time in the ISO form every provider reads.
		/// </summary>
		public static string ForDateTime(DateTime value)
		{
			return ForDate(value, false);
		}

		/// <summary>
		/// The date in the ISO form every provider reads: its day alone (its midnight) with
		/// dateOnly, else with its time.
		/// </summary>
		public static string ForDate(DateTime value, bool dateOnly)
		{
			return value.ToString(dateOnly ? "yyyy-MM-dd" : "yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
		}
	}
}
