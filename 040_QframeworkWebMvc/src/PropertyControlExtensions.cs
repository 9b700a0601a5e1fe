using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Renders a form property as its control: a labelled input, select, checkbox, text area or
    /// table, or a hidden input. Control ids are the sanitized property name and instance.
    /// </summary>
    public static class PropertyControlExtensions
    {
        /// <summary>
        /// A null model renders nothing. A hidden property renders only a bare hidden input, with
        /// no container and no label. Anything else renders a div holding an optional label and
        /// then the control.
        /// </summary>
        public static MvcHtmlString QPropertyControl(this HtmlHelper helper, PropertyModel model, int instance = 0, IDictionary<string, object> htmlAttributes = null)
        {
            if (model == null)
            {
                return MvcHtmlString.Empty;
            }

            if (model.Scope == ItemScope.Hidden)
            {
                return helper.QHidden(model, model.Name, instance, null, null, htmlAttributes);
            }

            var container = new TagBuilder("div");
            container.AddCssClass("qProperty");
            container.Attributes["data-name"] = model.Name;
            container.Attributes["data-scope"] = model.Scope.ToString();
            var label = string.Empty;
            if (model.RenderLabel && !string.IsNullOrEmpty(model.Label))
            {
                var labelTag = new TagBuilder("label");
                // ControlId is the same function RenderControl uses for the control's id, so the
                // label's "for" and the control's id agree.
                labelTag.Attributes["for"] = ControlId(model.Name, instance);
                labelTag.SetInnerText(model.Label);
                label = labelTag.ToString();
            }

            container.InnerHtml = label + RenderControl(helper, model, instance, htmlAttributes);
            return new MvcHtmlString(container.ToString());
        }

        public static MvcHtmlString QHidden(this HtmlHelper helper, PropertyModel model, string name, int instance, List<KeyValuePair<string, string>> dependencies = null,
                                            List<SelectListItem> listItems = null, IDictionary<string, object> htmlAttributes = null)
        {
            var input = new TagBuilder("input");
            // The merged attributes go in first, and the type, id, name and value set below
            // overwrite any keys of the same name. Only an InteractionItemModel has a value; any
            // other model gets an empty one.
            input.MergeAttributes(Attributes(model, htmlAttributes));
            input.Attributes["type"] = "hidden";
            input.Attributes["id"] = ControlId(name, instance);
            input.Attributes["name"] = name;
            input.Attributes["value"] = (model as InteractionItemModel)?.Value ?? string.Empty;
            return new MvcHtmlString(input.ToString(TagRenderMode.SelfClosing));
        }

        /// <summary>
        /// For example, name "Customer Name" and instance 2 give "Customer Name_2", which is
        /// sanitized to "Customer_Name_2". The instance keeps ids distinct when the same property
        /// is rendered more than once.
        /// </summary>
        internal static string ControlId(string name, int instance)
        {
            return TagBuilder.CreateSanitizedId(string.Format("{0}_{1}", name, instance));
        }

        private static string RenderControl(HtmlHelper helper, PropertyModel model, int instance, IDictionary<string, object> htmlAttributes)
        {
            var id = ControlId(model.Name, instance);
            // The cases are tried in order. Each guarded case must stay above the unguarded case
            // of the same type, or the guarded one would never be reached.
            switch (model)
            {
                case TablePropertyModel table:
                    var tableTag = new TagBuilder("table");
                    tableTag.MergeAttributes(Attributes(model, htmlAttributes));
                    tableTag.Attributes["id"] = id;
                    tableTag.Attributes["data-columns"] = table.GetColumnsJson();
                    tableTag.Attributes["data-rows"] = JsonHelper.SerializeObjectWithoutCamel(table.DataList);
                    return tableTag.ToString();
                case PropertiesContainerModel container:
                    // Children are ordered by TabOrder and share the container's instance. The
                    // caller's htmlAttributes are not passed on to them.
                    return string.Concat(container.Subcomponents.OrderBy(p => p.TabOrder).Select(p => helper.QPropertyControl(p, instance).ToString()));
                case SelectPropertyModel select when select.ControlType != ControlType.CheckBoxList && select.ControlType != ControlType.RadioButton:
                    var selectTag = new TagBuilder("select");
                    selectTag.MergeAttributes(Attributes(model, htmlAttributes));
                    selectTag.Attributes["id"] = id;
                    selectTag.Attributes["name"] = model.Name;
                    if (select.AllowMultiple)
                    {
                        selectTag.Attributes["multiple"] = "multiple";
                    }

                    selectTag.InnerHtml = string.Concat(select.Items.Select(Option));
                    return selectTag.ToString();
                case SelectPropertyModel list:
                    // Each item gets its own id, "id_i": for example, the third item of Colors at
                    // instance 0 is "Colors_0_2". Every item shares model.Name, so the choices
                    // post as one field.
                    return string.Concat(list.Items.Select((item, i) => Input(model, list.ControlType == ControlType.RadioButton ? "radio" : "checkbox",
                                                                                id + "_" + i, item.Value, item.Selected, htmlAttributes) + Label(id + "_" + i, item.Text)));
                case InteractionItemModel item when item.ControlType == ControlType.CheckBox || item.ControlType == ControlType.Boolean:
                    // The box is checked only when Value parses as true ("True" or "true"). A null
                    // value or any other text leaves it unchecked. A checked box posts "True".
                    var isChecked = bool.TryParse(item.Value, out var checkedValue) && checkedValue;
                    var checkbox = Input(model, "checkbox", id, bool.TrueString, isChecked, htmlAttributes);
                    // The subcomponent is rendered right after the checkbox, with the same
                    // instance.
                    return item.Subcomponent == null ? checkbox : checkbox + helper.QPropertyControl(item.Subcomponent, instance);
                case InteractionItemModel item when item.ControlType == ControlType.TextArea:
                    var textArea = new TagBuilder("textarea");
                    textArea.MergeAttributes(Attributes(model, htmlAttributes));
                    textArea.Attributes["id"] = id;
                    textArea.Attributes["name"] = model.Name;
                    textArea.SetInnerText(item.Value ?? string.Empty);
                    return textArea.ToString();
                case InteractionItemModel item when item.ControlType == ControlType.Label:
                    var span = new TagBuilder("span");
                    span.MergeAttributes(Attributes(model, htmlAttributes));
                    span.Attributes["id"] = id;
                    span.SetInnerText(item.Value ?? string.Empty);
                    return span.ToString();
                case ButtonPropertyModel buttons:
                    return string.Concat(buttons.Items.Select(Button));
                case InteractionItemModel item:
                    // Only the Password and PasswordToggle modes render a password input. Every
                    // other item renders as plain text and is never checked.
                    var type = item is TextBoxPropertyModel text && (text.SpecialMode == TextBoxSpecialMode.Password || text.SpecialMode == TextBoxSpecialMode.PasswordToggle) ? "password" : "text";
                    return Input(model, type, id, item.Value, false, htmlAttributes);
                default:
                    return string.Empty;
            }
        }

        private static string Input(PropertyModel model, string type, string id, string value, bool isChecked, IDictionary<string, object> htmlAttributes)
        {
            var input = new TagBuilder("input");
            input.MergeAttributes(Attributes(model, htmlAttributes));
            input.Attributes["type"] = type;
            input.Attributes["id"] = id;
            input.Attributes["name"] = model.Name;
            input.Attributes["value"] = value ?? string.Empty;
            if (isChecked)
            {
                input.Attributes["checked"] = "checked";
            }

            if (!string.IsNullOrEmpty(model.PlaceHolder))
            {
                input.Attributes["placeholder"] = model.PlaceHolder;
            }

            // Readonly is set only for an InteractionItemModel that is not editable.
            if (model is InteractionItemModel item && !item.IsEditable)
            {
                input.Attributes["readonly"] = "readonly";
            }

            return input.ToString(TagRenderMode.SelfClosing);
        }

        private static string Label(string forId, string text)
        {
            var label = new TagBuilder("label");
            label.Attributes["for"] = forId;
            label.SetInnerText(text ?? string.Empty);
            return label.ToString();
        }

        private static string Option(SelectListItem item)
        {
            var option = new TagBuilder("option");
            option.Attributes["value"] = item.Value ?? string.Empty;
            if (item.Selected)
            {
                option.Attributes["selected"] = "selected";
            }

            // When an option has no text, its value is shown instead.
            option.SetInnerText(item.Text ?? item.Value ?? string.Empty);
            return option.ToString();
        }

        private static string Button(CommandButtonItem item)
        {
            var button = new TagBuilder("button");
            button.Attributes["type"] = "button";
            button.Attributes["id"] = item.Id ?? string.Empty;
            if (!string.IsNullOrEmpty(item.Title))
            {
                button.Attributes["title"] = item.Title;
            }

            // A selected button gets "active" as an extra class. Trim drops the leading space when
            // Class is null or empty, so "" becomes "active".
            button.AddCssClass(item.Selected ? ((item.Class ?? string.Empty) + " active").Trim() : item.Class ?? string.Empty);
            button.SetInnerText(item.Text ?? string.Empty);
            return button.ToString();
        }

        /// <summary>
        /// The model's attributes are applied first and the caller's override them on equal keys.
        /// ToolTip then overrides any "title". A null model contributes nothing.
        /// </summary>
        private static IDictionary<string, object> Attributes(PropertyModel model, IDictionary<string, object> htmlAttributes)
        {
            var attributes = new Dictionary<string, object>();
            foreach (var source in new[] { model?.HtmlAttributes, htmlAttributes })
            {
                if (source == null)
                {
                    continue;
                }

                foreach (var attribute in source)
                {
                    attributes[attribute.Key] = attribute.Value;
                }
            }

            if (!string.IsNullOrEmpty(model?.ToolTip))
            {
                attributes["title"] = model.ToolTip;
            }

            return attributes;
        }
    }
}
