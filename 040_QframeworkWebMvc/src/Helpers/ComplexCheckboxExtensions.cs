using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Qframework.Web.Mvc.Helpers
{
    /// <summary>
    /// Renders a property control for a complex checkbox's sub-component; a module passes its own
    /// to render the controls it adds.
    /// </summary>
    public delegate MvcHtmlString PropertyControlRenderer(HtmlHelper html, SimpleInteractionItemModel model, string uniqueControlNameSuffix, int tabOrder,
                                                           List<KeyValuePair<string, string>> propertyList, List<SelectListItem> propertyValueList,
                                                           IDictionary<string, object> htmlAttributes);

    public static class ComplexCheckboxExtensions
    {
        /// <summary>
        /// The checkbox, then its sub-component. The names the checkbox blocks when checked and
        /// when unchecked go in data attributes for the page script; a blocked sub-component is
        /// shown read-only when ShowBlockedSubComponentReadOnly, else hidden.
        /// </summary>
        public static MvcHtmlString QComplexCheckbox(this HtmlHelper html, ComplexCheckboxModel model, string uniqueControlNameSuffix, int tabOrder,
                                                     List<KeyValuePair<string, string>> propertyList, List<SelectListItem> propertyValueList,
                                                     IDictionary<string, object> htmlAttributes, PropertyControlRenderer subcomponentRenderer = null)
        {
            // The suffix keeps ids apart when the same property is rendered more than once on a
            // page; the label's for attribute points at this id.
            var id = TagBuilder.CreateSanitizedId(model.Name + "_" + uniqueControlNameSuffix);
            // The box is checked only when bool.TryParse reads the value as true ("True" or
            // "true"). Null, empty or any other text leaves it unchecked.
            var isChecked = bool.TryParse(model.Value, out var value) && value;

            var checkbox = new TagBuilder("input");
            // The caller's attributes merge first, and MergeAttributes does not replace existing
            // keys, so they win over the model's. The assignments below then override both.
            checkbox.MergeAttributes(htmlAttributes);
            checkbox.MergeAttributes(model.HtmlAttributes);
            checkbox.Attributes["type"] = "checkbox";
            checkbox.Attributes["id"] = id;
            checkbox.Attributes["name"] = model.Name;
            // A checked box posts "True"; an unchecked one posts nothing under this name.
            checkbox.Attributes["value"] = bool.TrueString;
            checkbox.Attributes["tabindex"] = tabOrder.ToString();
            checkbox.Attributes["data-blocks-on-check"] = model.BlocksOnCheck.ToString().ToLowerInvariant();
            checkbox.Attributes["data-blocks-on-uncheck"] = model.BlocksOnUnCheck.ToString().ToLowerInvariant();
            if (isChecked)
            {
                checkbox.Attributes["checked"] = "checked";
            }

            if (!model.IsEditable)
            {
                // Disabled inputs are not posted with the form.
                checkbox.Attributes["disabled"] = "disabled";
            }

            var label = new TagBuilder("label");
            label.Attributes["for"] = id;
            label.SetInnerText(model.Label ?? string.Empty);

            var subcomponent = string.Empty;
            if (model.Subcomponent != null)
            {
                // This is the blocked state at render time; the data attributes above let the page
                // script recompute it when the box changes.
                var blocked = isChecked ? model.BlocksOnCheck : model.BlocksOnUnCheck;
                var holder = new TagBuilder("div");
                holder.AddCssClass("complexCheckboxSubcomponent");
                if (blocked)
                {
                    holder.AddCssClass(model.ShowBlockedSubComponentReadOnly ? "readonly" : "hidden");
                }

                // The module's renderer is used only for a SimpleInteractionItemModel
                // sub-component. It gets the next tab order and none of the caller's attributes.
                holder.InnerHtml = subcomponentRenderer != null && model.Subcomponent is SimpleInteractionItemModel item
                    ? subcomponentRenderer(html, item, uniqueControlNameSuffix, tabOrder + 1, propertyList, propertyValueList, null).ToString()
                    : html.QPropertyControl(model.Subcomponent).ToString();
                subcomponent = holder.ToString();
            }

            var container = new TagBuilder("div");
            container.AddCssClass("complexCheckbox");
            // The label follows the checkbox only when RenderLabel is set; the sub-component
            // always comes last.
            container.InnerHtml = checkbox.ToString(TagRenderMode.SelfClosing) + (model.RenderLabel ? label.ToString() : string.Empty) + subcomponent;
            return new MvcHtmlString(container.ToString());
        }
    }
}
