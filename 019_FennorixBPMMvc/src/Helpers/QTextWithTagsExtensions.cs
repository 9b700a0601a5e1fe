/*
 * Renders a text property in which tags can be typed. In read-only scope the value is shown as the
 * text of an anchor. Otherwise it is an editable textarea followed by an add-tag button. Both are
 * wrapped in a "simple-textbox-value" div inside a "text-with-tags" div. For multivalued models
 * the instance index selects which stored value is shown.
 */
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Properties;
using Fennorix.Common;
using Qframework.Web.Mvc;
using Fennorix.Common.Integrations.Entities;
using Qframework.Common;
using Qframework.Web.Mvc.Entities;
using System.Dynamic;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Helpers
{
    public static class QTextWithTagsExtensions
    {
        public static MvcHtmlString QTextWithTags(this HtmlHelper helper, PropertyModel simpleData, string name, int instance, List<KeyValuePair<string, string>> dependencies = null, List<SelectListItem> listItems = null, IDictionary<string, object> htmlAttributes = null)
        {
            var model = (TextWithTagsModel)simpleData;
            // The scope decides the element type: an anchor for read-only, a textarea otherwise.
            var viewModelTag = model.Scope == ItemScope.ReadOnly ? new TagBuilder("a") : new TagBuilder("textarea");

            var simpleItemTag = new TagBuilder("div") { Attributes = { ["class"] = "text-with-tags" } };

            var container = new TagBuilder("div");

            container.Attributes["class"] = "simple-textbox-value" + (model.IsMultivalued ? " multivalued" : string.Empty);

            // If the model is multivalued and instance is past the end of Values, DefaultValue is
            // used. With two values, instance 1 gives Values[1].Value and instance 2 gives
            // DefaultValue. Single-valued models ignore instance.
            var value = model.IsMultivalued
                ? instance >= model.Values.Count
                    ? model.DefaultValue
                    : model.Values[instance].Value
                : model.Value;
            viewModelTag.Attributes["id"] = TagBuilder.CreateSanitizedId($@"SimpleControlValue_{name}_{instance}");
            viewModelTag.Attributes["data-instance"] = instance.ToString();
            // The form field name is model.Name, while the name argument goes into data-formula
            // and the id.
            viewModelTag.Attributes["name"] = model.Name;
            viewModelTag.Attributes["data-formula"] = name;

            if (model.Scope == ItemScope.ReadOnly)
            {
                // SetInnerText encodes the value, so markup in it is shown as text.
                viewModelTag.SetInnerText(value);

                if (htmlAttributes != null)
                    CommonsHelper.MergeAttributes(viewModelTag.Attributes, htmlAttributes);

                container.InnerHtml = viewModelTag.ToString();
            }
            else
            {
                viewModelTag.Attributes["type"] = "text";
                viewModelTag.Attributes["placeholder"] = Resources.WriteHere + @" (" + Resources.YouCanUseHashToAddTags + @").";
                viewModelTag.Attributes["class"] = "form-control";
                // In edit mode the value is placed in data-value, not in the textarea's content.
                viewModelTag.Attributes["data-value"] = value;

                var buttonTag = new TagBuilder("a");
                buttonTag.AddCssClass("tag-add-button");
                buttonTag.Attributes["href"] = "#newTag";
                // The click handler returns the result of the client-side AddEditorTag call, which
                // controls whether the "#newTag" link is followed.
                buttonTag.Attributes["onclick"] = "return Js.Parser.TagExtensions.AddEditorTag(this);";
                buttonTag.Attributes["data-title"] = Resources.AddTag;

                var iconTag = new TagBuilder("i");
                iconTag.AddCssClass("arrow-down-icon");
                buttonTag.InnerHtml = iconTag.ToString();

                // Caller attributes are merged only after the helper's own attributes have been
                // set.
                if (htmlAttributes != null)
                    CommonsHelper.MergeAttributes(viewModelTag.Attributes, htmlAttributes);

                container.InnerHtml = viewModelTag.ToString() + buttonTag.ToString();
            }

            simpleItemTag.InnerHtml = container.ToString();
            
            return new MvcHtmlString(simpleItemTag.ToString());
        }
    }
}
