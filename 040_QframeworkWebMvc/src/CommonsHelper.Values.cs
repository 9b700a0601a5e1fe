using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Qframework.Common;

namespace Qframework.Web.Mvc
{
    public static partial class CommonsHelper
    {
        /// <summary>
        /// The bounds of the integers a JavaScript number holds exactly (2^53 - 1).
        /// </summary>
        public const decimal MaximumValidJavaScriptNumericValue = 9007199254740991m;
        public const decimal MinimumValidJavaScriptNumericValue = -9007199254740991m;

        /// <summary>
        /// The value brought within the bounds of a JavaScript number.
        /// </summary>
        public static decimal GetValidJavaScriptValue(decimal value)
        {
            return Math.Min(Math.Max(value, MinimumValidJavaScriptNumericValue), MaximumValidJavaScriptNumericValue);
        }

        /// <summary>
        /// Adds the members of the enum from the first to the last given (to the enum's end without
        /// one), in their order, each by name with its localized name.
        /// </summary>
        public static void FillDictionaryWithEnumerator<T>(ResourceManager resourceManager, IDictionary<string, string> values, T first, T? last = null) where T : struct, Enum
        {
            long from = Convert.ToInt64(first), to = last.HasValue ? Convert.ToInt64(last.Value) : long.MaxValue;
            foreach (T member in Enum.GetValues(typeof(T)).Cast<T>().Where(m => Convert.ToInt64(m) >= from && Convert.ToInt64(m) <= to))
                values[member.ToString()] = member.GetFriendlyName(resourceManager);
        }
    }
}
