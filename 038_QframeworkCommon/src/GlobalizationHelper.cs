using System;
using System.Globalization;
using System.Resources;
using Newtonsoft.Json;
using Qframework.Common.Exceptions;
using Qframework.Common.Properties;

namespace Qframework.Common
{
	/// <summary>
	/// Culture-invariant conversions between values and the text they are stored as, and the
	/// friendly names shown for enum values and data types.
	/// </summary>
	public partial class GlobalizationHelper
	{
		private readonly ResourceManager resourceManager;

		/// <summary>
		/// A helper that names enum values from the given resources.
		/// </summary>
		public GlobalizationHelper(ResourceManager resourceManager)
		{
			this.resourceManager = resourceManager;
		}

		public static string GetFriendlyName(object value, GlobalizationHelper helper)
		{
			return GetFriendlyName(value, helper.resourceManager);
		}

		private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
		private const string DateFormat = "yyyy-MM-ddTHH:mm:ss";
		private const string DateOnlyFormat = "yyyy-MM-dd";

		/// <summary>
		/// Auto writes "$type" only where the runtime type differs from the declared one. When
		/// reading, it creates the types those names give.
		/// </summary>
		private static readonly JsonSerializerSettings InheritanceSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

		public static string GetFriendlyName(object value)
		{
			return GetFriendlyName(value, Resources.ResourceManager);
		}

		public static string GetFriendlyName(object value, ResourceManager resourceManager)
		{
			// The value's invariant text, such as an enum member's name, is the resource key.
			// Without such a resource, the text itself is shown.
			string name = Convert.ToString(value, Invariant);
			return resourceManager.GetString(name) ?? name;
		}

		public static string GetDataTypeFriendlyName(Type dataType)
		{
			if (dataType == typeof(string)) return Resources.String;
			if (dataType == typeof(decimal)) return Resources.Decimal;
			if (dataType == typeof(bool)) return Resources.Boolean;
			if (dataType == typeof(DateTime)) return Resources.DateTime;
			if (dataType == typeof(TimeSpan)) return Resources.Time;
			if (dataType == typeof(Guid)) return Resources.Guid;
			// Only these six types have names. Every other type, int included, gets
			// TypeNotSupported.
			return Resources.TypeNotSupported;
		}

		public static string FormatString(string format, params object[] args)
		{
			// Uses the current culture, unlike the invariant forms below, so it is for text shown
			// to the user.
			return string.Format(CultureInfo.CurrentCulture, format, args);
		}

		public static string GetString(string value) { return value; }
		public static string GetString(int value) { return value.ToString(Invariant); }
		public static string GetString(long value) { return value.ToString(Invariant); }
		public static string GetString(decimal value) { return value.ToString(Invariant); }
		/// <summary>
		/// Writes "True" or "False", which TryParseBoolean reads back.
		/// </summary>
		public static string GetString(bool value) { return value ? bool.TrueString : bool.FalseString; }
		public static string GetString(DateTime value) { return GetString(value, true); }

		public static string GetString(DateTime value, bool includeTime)
		{
			// Seconds are the smallest unit written. Fractions of a second, any offset and the
			// Kind are dropped, so a round trip loses them.
			return value.ToString(includeTime ? DateFormat : DateOnlyFormat, Invariant);
		}


		public static bool IsDate(string value)
		{
			DateTime result;
			return DateTime.TryParse(value, Invariant, DateTimeStyles.None, out result);
		}

		public static DateTime ParseDateTime(string value)
		{
			// Unlike IsDate, this throws on unparsable text instead of returning false.
			return DateTime.Parse(value, Invariant);
		}

		public static DateTimeOffset ParseDateTimeOffset(string value)
		{
			return DateTimeOffset.Parse(value, Invariant);
		}

		public static decimal ParseDecimal(string value)
		{
			// Accepts thousands separators and exponents, so "1,234.5" and "1.5E3" both parse.
			return decimal.Parse(value, NumberStyles.Number | NumberStyles.AllowExponent, Invariant);
		}

		public static float ParseSingle(string value)
		{
			return float.Parse(value, NumberStyles.Float, Invariant);
		}


		public static bool ParseBoolean(string value)
		{
			bool result;
			if (!TryParseBoolean(value, out result))
				throw new FunctionalException(string.Format(CultureInfo.CurrentCulture, Resources.ParseBoolFormatException, value));
			return result;
		}

		public static bool TryParseBoolean(string value, out bool result)
		{
			result = false;
			// Null, empty and blank text is never a boolean, so the overload taking a default
			// returns that default.
			if (string.IsNullOrWhiteSpace(value))
				return false;
			string text = value.Trim();
			// Accepts "true" and "false" in any case after trimming, and also "1" and "0". Other
			// numbers such as "2" fail.
			if (bool.TryParse(text, out result))
				return true;
			if (text == "1") { result = true; return true; }
			if (text == "0") { result = false; return true; }
			return false;
		}

		public static bool TryParseBoolean(string value, bool defaultValue)
		{
			bool result;
			return TryParseBoolean(value, out result) ? result : defaultValue;
		}

		/// <summary>
		/// An exact-case name matches first, and case is ignored only for a name not defined as
		/// given. Numeric text also parses, even to an undefined value.
		/// </summary>
		public static T ParseEnum<T>(string value) where T : struct
		{
			// A name that differs from another only in case (ToolOperation's Read and READ) is that member.
			return (T)Enum.Parse(typeof(T), value, !Enum.IsDefined(typeof(T), value));
		}

		public static T ParseJson<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}

		public static string SerializeJson(object value)
		{
			return JsonConvert.SerializeObject(value);
		}

		/// <summary>
		/// Creates the types named by "$type" in the JSON, so a base-typed T reads back derived
		/// objects.
		/// </summary>
		public static T ParseJsonWithInheritance<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, InheritanceSettings);
		}

		public static object ParseJsonWithInheritance(string json, Type type)
		{
			return JsonConvert.DeserializeObject(json, type, InheritanceSettings);
		}
	}
}
