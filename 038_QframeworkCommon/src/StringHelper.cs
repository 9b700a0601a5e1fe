using System;
using System.Globalization;

namespace Qframework.Common
{
    /// <summary>
    /// Text functions of the formulas (the leftmost, rightmost or middle characters of a text, cut
    /// to what the text holds), and the invariant text forms of values as extension methods.
    /// </summary>
    public static partial class StringHelper
    {
        public static string Left(string value, int length)
        {
            // Null, empty text or a length of zero or less gives empty text. A length past the end
            // gives the whole text, so Left("abc", 5) is "abc".
            if (string.IsNullOrEmpty(value) || length <= 0)
                return string.Empty;
            return value.Substring(0, Math.Min(length, value.Length));
        }

        public static string Right(string value, int length)
        {
            if (string.IsNullOrEmpty(value) || length <= 0)
                return string.Empty;
            // Right("abcdef", 2) is "ef", and a length beyond the text gives all of it.
            int count = Math.Min(length, value.Length);
            return value.Substring(value.Length - count, count);
        }

        public static string Middle(string value, int startIndex, int length)
        {
            // The start is zero-based, and a start at or past the end gives empty text. A negative
            // start is moved to 0 without shortening the length, so Middle("abcdef", -2, 3) is
            // "abc".
            if (string.IsNullOrEmpty(value) || length <= 0 || startIndex >= value.Length)
                return string.Empty;
            startIndex = Math.Max(startIndex, 0);
            return value.Substring(startIndex, Math.Min(length, value.Length - startIndex));
        }
    
        public static string GetString(this int value) { return GlobalizationHelper.GetString(value); }
        public static string GetString(this long value) { return GlobalizationHelper.GetString(value); }
        public static string GetString(this decimal value) { return GlobalizationHelper.GetString(value); }
        public static string GetString(this bool value) { return GlobalizationHelper.GetString(value); }
        public static string GetString(this DateTime value) { return GlobalizationHelper.GetString(value); }
        public static string GetString(this DateTime value, bool includeTime) { return GlobalizationHelper.GetString(value, includeTime); }

        /// <summary>
        /// Keeps the offset, such as +02:00 or +00:00 and never Z, so IsDateTimeOffset accepts the
        /// text.
        /// </summary>
        public static string GetString(this DateTimeOffset value)
        {
            return value.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
        }

        public static bool IsDate(this string value) { return GlobalizationHelper.IsDate(value); }

        /// <summary>
        /// True for a date whose text names its offset ("Z" or "+hh:mm").
        /// </summary>
        public static bool IsDateTimeOffset(this string value)
        {
            DateTimeOffset result;
            if (string.IsNullOrEmpty(value) || !DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return false;
            string trimmed = value.Trim();
            // Parsing alone also accepts text with no offset by taking the local one. So the text
            // must itself end in Z or in a sign and four digits, and both "+0200" and "+02:00"
            // count.
            return trimmed.EndsWith("Z", StringComparison.OrdinalIgnoreCase) || System.Text.RegularExpressions.Regex.IsMatch(trimmed, @"[+-]\d{2}:?\d{2}$");
        }

        public static decimal ParseDecimal(this string value) { return GlobalizationHelper.ParseDecimal(value); }
        public static DateTime ParseDateTime(this string value) { return GlobalizationHelper.ParseDateTime(value); }
        public static DateTimeOffset ParseDateTimeOffset(this string value) { return GlobalizationHelper.ParseDateTimeOffset(value); }
        public static bool ParseBoolean(this string value) { return GlobalizationHelper.ParseBoolean(value); }
    }
}
