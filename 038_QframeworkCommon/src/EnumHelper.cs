using System;

namespace Qframework.Common
{
	/// <summary>
	/// Reads enum values from stored or entered text.
	/// </summary>
	public static class EnumHelper
	{
		/// <summary>
		/// The member whose name matches the text, ignoring case; null for empty text or a text
		/// that names no member.
		/// </summary>
		public static TEnum? TryParse<TEnum>(string value) where TEnum : struct
		{
			if (!string.IsNullOrWhiteSpace(value)
				&& Enum.TryParse(value.Trim(), true, out TEnum result)
				&& Enum.IsDefined(typeof(TEnum), result))
			{
				return result;
			}

			return null;
		}

		/// <summary>
		/// The parsed value, or the given default when the parse found none.
		/// </summary>
		public static TEnum OrDefault<TEnum>(this TEnum? value, TEnum defaultValue) where TEnum : struct
		{
			return value ?? defaultValue;
		}
	}
}
