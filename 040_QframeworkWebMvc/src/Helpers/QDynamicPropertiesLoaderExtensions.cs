/*
 * Renders an empty div as an MVC HTML string, with an id built from the name and instance number.
 */
using Qframework.Web.Mvc.Models;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Qframework.Web.Mvc.Helpers
{
    internal class QDynamicPropertiesLoaderExtensions
    {
        public static MvcHtmlString QDynamicPropertiesLoader(HtmlHelper helper, SimpleInteractionItemModel simpleItem, string name, int instance, List<KeyValuePair<string, string>> dependencies = null, List<SelectListItem> listItems = null, IDictionary<string, object> htmlAttributes = null)
        {
            var builder = new TagBuilder("div");
            // For example, name "price" and instance 3 give the id "price_3" before sanitizing.
            builder.Attributes["id"] = TagBuilder.CreateSanitizedId(string.Format("{0}_{1}", name, instance));
            // MvcHtmlString marks the markup as already encoded, so Razor outputs it unescaped.
            return new MvcHtmlString(builder.ToString());
        }
    }
}
