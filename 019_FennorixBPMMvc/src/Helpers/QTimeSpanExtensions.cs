/*
 * Renders a time span property as a container whose id is the sanitized name plus "_Stub". Inside,
 * a read-only div holds the model's optional subcomponent, rendered through QPropertyControl. An
 * edit div holds a time unit dropdown. A recurrence checkbox and its label are added only when
 * HasRecurrent is set. Each time unit option takes its display text from the shared resource
 * table, looked up by the enum member's name.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Entities;
using System.Dynamic;
using Qframework.Web.Mvc.Models.CustomProperties;

using Fennorix.BPM.Mvc.Properties;

namespace Fennorix.BPM.Mvc.Helpers
{
    public static class QTimeSpanExtensions
    {
        public static MvcHtmlString QTimeSpan(this HtmlHelper helper, PropertyModel simpleData, string name, int instance, List<KeyValuePair<string, string>> dependencies = null, List<SelectListItem> listItems = null, IDictionary<string, object> htmlAttributes = null)
        {
            var model = (TimeSpanModel)simpleData;

            // Container tag. Is the <div> containing the <div> with the simple value and its description below.
            var container = new TagBuilder("div");
            var unitSelectorId =
                TagBuilder.CreateSanitizedId(name + "_Stub");

            container.Attributes["id"] = unitSelectorId;

            // With no subcomponent, the read-only div is empty.
            var subcomponentControl = model.Subcomponent != null
                ? helper.QPropertyControl(model.Subcomponent).ToString()
                : string.Empty;

            var timeUnitsValues = new List<SelectListItem>();
            foreach (TimeUnit value in Enum.GetValues(typeof(TimeUnit)))
            {
                // Inserting at index 0 reverses the enum order. Members declared A, B, C appear as
                // C, B, A. The unit equal to model.TimeUnits is preselected.
                timeUnitsValues.Insert(0, new SelectListItem
                {
                    Value = value.ToString(),
                    Text = Common.Properties.Resources.ResourceManager.GetString(value.ToString()),
                    Selected = model.TimeUnits == value
                });
            }

            var timeUnitsProperties =
                new Dictionary<string, object>
                {
                    {"class", "form-control"}
                };

            // The dropdown's name is the fixed string "SelectorValue", whatever the property name
            // is.
            var timeUnitsSelect = helper
                .DropDownList("SelectorValue", timeUnitsValues, timeUnitsProperties).ToString();

            // The checkbox id is the sanitized name plus "_Stub_Recurrent", the same id the label
            // targets. It reuses the form-control class dictionary. MVC's CheckBox also emits a
            // hidden false input.
            var recurrentCheckbox = model.HasRecurrent
                ? helper.CheckBox(
                    TagBuilder.CreateSanitizedId(name + "_Stub") +
                    "_Recurrent",
                    model.Recurrent, timeUnitsProperties).ToString()
                : string.Empty;
            var recurrentCheckboxLabel = model.HasRecurrent
                ? helper.Label(
                    TagBuilder.CreateSanitizedId(name + "_Stub") +
                    "_Recurrent",
                    Resources.Recurrence).ToHtmlString()
                : string.Empty;

            // This <div> contains the droplist, used when it is being edited.
            var editDiv = new TagBuilder("div")
            {
                InnerHtml = timeUnitsSelect
            };

            editDiv.Attributes["class"] = "editDiv";

            // This <div> contains the value just below, used when it is only being read.
            var readonlyDiv = new TagBuilder("div")
            {
                InnerHtml = subcomponentControl
            };

            readonlyDiv.Attributes["class"] = "readonlyDiv";

            // This <div> contains both divs with values and dropdown.
            var totalContainerDiv = new TagBuilder("div");
            // The read-only div comes before the edit div. Adding the TagBuilder to a string calls
            // its ToString.
            totalContainerDiv.InnerHtml = readonlyDiv.ToString() + editDiv;

            var recurrentSelector = new TagBuilder("div");
            recurrentSelector.Attributes["class"] = "recurrentSelector";
            recurrentSelector.InnerHtml = recurrentCheckbox + recurrentCheckboxLabel;

            container.InnerHtml = totalContainerDiv + recurrentSelector.ToString();

            return new MvcHtmlString(container.ToString());
        }
    }
}
