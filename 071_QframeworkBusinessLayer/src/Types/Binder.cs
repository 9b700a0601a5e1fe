using System;
using System.ComponentModel;
using System.Globalization;

namespace Qframework.BusinessLayer.Types {

	///<summary>Converts a stored value to the type a script asks for.</summary>
	public static class Binder {

		///<summary>Null and DBNull give the type's default; strings are parsed with the invariant
		///culture, enums and Guids included.</summary>
		public static T ChangeType<T>(object value) {
			if (value == null || value is DBNull) {
				return default(T);
			}
			if (value is T typed) {
				return typed;
			}
			Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			if (target == typeof(string)) {
				return (T)(object)Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			if (value is string text) {
				return (T)TypeDescriptor.GetConverter(target).ConvertFromInvariantString(text);
			}
			if (target.IsEnum) {
				return (T)Enum.ToObject(target, value);
			}
			return (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
		}
	}
}
