using System;

namespace Qframework.Common.Extensions
{
    /// <summary>
    /// A value passed through a function, a fallback for a missing value, and strings compared
    /// without case.
    /// </summary>
    public static class FunctionalExtensions
    {
        public static TResult Map<T, TResult>(this T value, Func<T, TResult> function)
        {
            return function(value);
        }

        public static T Default<T>(this T value, T defaultValue) where T : class
        {
            return value ?? defaultValue;
        }

        public static bool EqualsWithCaseInsensitive(this string text, string value)
        {
            return string.Equals(text, value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
