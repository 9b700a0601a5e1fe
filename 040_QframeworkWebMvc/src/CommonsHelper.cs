using System.Collections;
using System.Globalization;
using System.Resources;
using System.Web;
using Qframework.Common;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Writes a resource set into the resource script the sites' pages load.
    /// </summary>
    public static class CommonsHelper
    {
        /// <summary>
        /// Appends one "key:value#" line per string of the resource manager's neutral set, the
        /// value JavaScript-string encoded; a manager without a set appends nothing.
        /// </summary>
        public static void AppendResourceManagerResources(ResourceManager resourceManager, ref IndentedStringBuilder builder)
        {
            var set = resourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true);
            if (set == null)
            {
                return;
            }

            foreach (DictionaryEntry entry in set)
            {
                if (entry.Value is string value)
                {
                    builder.AppendLine(entry.Key + ":" + HttpUtility.JavaScriptStringEncode(value) + "#");
                }
            }
        }
    }
}
