using System;
using System.Collections.Generic;

namespace Qframework.Web.Mvc
{
    public static partial class CommonsHelper
    {
        /// <summary>
        /// Copies the caller's HTML attributes onto a tag's: a caller's value replaces the tag's.
        /// </summary>
        public static void MergeAttributes(IDictionary<string, string> attributes, IDictionary<string, object> htmlAttributes)
        {
            foreach (var attribute in htmlAttributes)
            {
                attributes[attribute.Key] = Convert.ToString(attribute.Value);
            }
        }
    }
}
