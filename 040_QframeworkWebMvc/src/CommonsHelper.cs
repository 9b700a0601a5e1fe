using System.Collections;
using System.Globalization;
using System.Resources;
using System.Web;
using Qframework.Common;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Helpers the sites share to hand their resources to the browser.
    /// </summary>
    public static partial class CommonsHelper
    {
        /// <summary>
        /// Appends each string of the resource manager as one `'key': 'text',` line of a
        /// JavaScript object literal.
        /// </summary>
        public static void AppendResourceManagerResources(ResourceManager resourceManager, ref IndentedStringBuilder builder)
        {
            var set = resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            if (set == null)
            {
                return;
            }

            foreach (DictionaryEntry entry in set)
            {
                if (entry.Value is string text)
                {
                    builder.AppendLine("'" + entry.Key + "': '" + HttpUtility.JavaScriptStringEncode(text) + "',");
                }
            }
        }
    }
}
