using System;
using System.Globalization;

namespace Qframework.Common
{
    /// <summary>
    /// Tells whether a text holds a value of a type.
    /// </summary>
    public static class TextParser
    {
        public enum ValueType
        {
            Guid,
            Integer,
            Decimal,
            Date,
            Boolean
        }

        public static bool IsValidValue(string text, ValueType type)
        {
            // Blank text is never valid for any type.
            if (string.IsNullOrWhiteSpace(text))
                return false;
            switch (type)
            {
                case ValueType.Guid:
                    Guid guid;
                    return Guid.TryParse(text, out guid);
                case ValueType.Integer:
                    long integer;
                    // Accepts any whole number that fits in a long, with a sign and surrounding
                    // spaces, but no separators or decimals.
                    return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer);
                case ValueType.Decimal:
                    decimal number;
                    // Allows thousands separators but not exponents, so "1E3" fails here though
                    // GlobalizationHelper.ParseDecimal reads it.
                    return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number);
                case ValueType.Date:
                    DateTime date;
                    return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                // Only "true" and "false" pass, not the "1" and "0" that TryParseBoolean allows.
                default:
                    bool boolean;
                    return bool.TryParse(text, out boolean);
            }
        }
    }
}
