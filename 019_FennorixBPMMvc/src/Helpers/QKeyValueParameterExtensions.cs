/*
 * Renders one key-value parameter row as a div holding two controls, which QPropertyControl builds
 * from the KeyPropertyModel and ValuePropertyModel of a KeyValueParameterPropertyModel.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Helpers
{
    public static class QKeyValueParameterExtensions
    {
        public static MvcHtmlString QKeyValueParameter(this HtmlHelper helper, SimpleInteractionItemModel data, string name, int instance, List<KeyValuePair<string, string>>? dependencies = null, List<SelectListItem>? listItems = null, IDictionary<string, object>? htmlAttributes = null)
        {
            var dataModel = data as KeyValueParameterPropertyModel;

            var keyHtmlString = helper.QPropertyControl(dataModel.KeyPropertyModel);
            var valueHtmlString = helper.QPropertyControl(dataModel.ValuePropertyModel);

            // The test id combines the sanitized name with the instance index, so each row of a
            // multivalued property gets its own id; for example, "Headers" and 2 give
            // "Headers[2]". The annotation key keeps the raw name.
            var tag = new TagBuilder("div")
            {
                Attributes =
                {
                    ["data-test-id"] = $"{TagBuilder.CreateSanitizedId(name)}[{instance}]",
                    ["data-annotation-key"] = name
                }
            };

            tag.AddCssClass("key-value-mapping");
            // The key control is placed before the value control.
            tag.InnerHtml = $"{keyHtmlString}{valueHtmlString}";

            return new MvcHtmlString(tag.ToString());
        }
    }
}
