using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.MvcHelpers
{
    public static class FennorixGARVAVIKExtensions
    {
        /// <summary>
        /// Renders a property of the organization site's forms: a complex checkbox with this same
        /// renderer for its sub-component, any other property as the framework's control, with the
        /// given attributes and the suffix as its instance.
        /// </summary>
        public static MvcHtmlString QOMMControl(this HtmlHelper html, SimpleInteractionItemModel model, string uniqueControlNameSuffix, int tabOrder,
                                                List<KeyValuePair<string, string>> propertyList, List<SelectListItem> propertyValueList,
                                                IDictionary<string, object> htmlAttributes)
        {
            if (model is ComplexCheckboxModel)
            {
                return ComplexCheckboxRenderer.RenderComplexCheckbox(html, model, uniqueControlNameSuffix, tabOrder, propertyList, propertyValueList, htmlAttributes);
            }

            var attributes = new Dictionary<string, object>(htmlAttributes ?? new Dictionary<string, object>()) { ["tabindex"] = tabOrder };
            int.TryParse(uniqueControlNameSuffix, out var instance);
            return html.QPropertyControl(model, instance, attributes);
        }
    }
}
