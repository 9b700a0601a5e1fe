using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc
{
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// Value is written in the invariant culture, so 1.5 always becomes "1.5" and never "1,5",
        /// whatever the server's culture is. decimals, minimum and maximum bound the entry.
        /// </summary>
        public static NumericPropertyModel CreateNumericProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, int decimals, decimal minimum, decimal maximum,
            decimal value, string description, bool required = false)
        {
            var property = new NumericPropertyModel
            {
                Name = name, Label = label, GroupName = groupName, TabOrder = tabOrder, Scope = scope, ToolTip = description,
                AllowDecimals = decimals, MinimumValue = minimum, MaximumValue = maximum, Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ControlType = ControlType.TextBox, RenderLabel = !string.IsNullOrEmpty(label)
            };
            // The HTML required attribute is added only when asked for; otherwise the field has no
            // such attribute.
            if (required)
                property.HtmlAttributes["required"] = "required";
            return property;
        }

        public static BPMPropertyModel CreateTextAreaProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, string value, string description)
        {
            // This is the plain text property with only its control switched to a text area.
            var property = CreateProperty(name, label, groupName, tabOrder, scope, value, description);
            property.ControlType = ControlType.TextArea;
            return property;
        }

        public static ListPropertyModel CreateListProperty(string name, string label, string groupName, int tabOrder, ItemScope scope)
        {
            return new ListPropertyModel { Name = name, Label = label, GroupName = groupName, TabOrder = tabOrder, Scope = scope, RenderLabel = !string.IsNullOrEmpty(label) };
        }

        /// <summary>
        /// The mappings of the parameters of the integration chosen in <paramref name="integration"/>.
        /// </summary>
        public static ParameterMappingsModel CreateIntegrationParameterMappings(string name, string label, string groupName, Guid currentItemId, DynamicComboBoxModel integration, int tabOrder, ItemScope scope)
        {
            return new ParameterMappingsModel { Name = name, Label = label, GroupName = groupName, TabOrder = tabOrder, Scope = scope, CurrentItemId = currentItemId, RenderLabel = !string.IsNullOrEmpty(label) };
        }

        /// <summary>
        /// The parameters land on differently named fields: valueToEvaluateIsDateTime sets
        /// AllowRelative, availableUnits sets DefaultUnit and showMinutesPeriodOnHTML sets
        /// AllowData.
        /// </summary>
        public static TimeInfoPropertyModel CreateTimeInfoProperty(string name, string propertyName, string groupName, int position, ItemScope scope, Guid containerFlowId, TimeInfo valueToEvaluate,
            bool valueToEvaluateIsDateTime, TimeUnit availableUnits, bool showMinutesPeriodOnHTML)
        {
            return new TimeInfoPropertyModel
            {
                Name = name, Label = propertyName, GroupName = groupName, TabOrder = position, Scope = scope, ContainerId = containerFlowId, TimeInfo = valueToEvaluate,
                AllowRelative = valueToEvaluateIsDateTime, DefaultUnit = availableUnits, AllowData = showMinutesPeriodOnHTML, RenderLabel = !string.IsNullOrEmpty(propertyName)
            };
        }

        /// <summary>
        /// The template roles chosen, by id, as the property's values.
        /// </summary>
        public static BPMPropertyModel CreateRoleProperty(string name, string label, string groupName, List<Guid> roleIds, int tabOrder)
        {
            // The ids are joined with commas, so two roles give "id1,id2" and an empty list gives
            // an empty value. A null list throws. The scope is always Design.
            var property = CreateProperty(name, label, groupName, tabOrder, ItemScope.Design, string.Join(",", roleIds));
            property.IsMultivalued = true;
            return property;
        }

        public static BPMComplexCheckboxModel CreateComplexCheckBoxProperty(string name, string label, string groupName, int tabOrder, ItemScope scope,
            PropertyModel propertiesToBeSelected, bool allowCommonProperty, bool useValues, bool isMultiSelect)
        {
            return new BPMComplexCheckboxModel
            {
                Name = name, Label = label, GroupName = groupName, TabOrder = tabOrder, Scope = scope, ControlType = ControlType.CheckBox, RenderLabel = !string.IsNullOrEmpty(label),
                PropertiesToBeSelected = propertiesToBeSelected, AllowCommonProperty = allowCommonProperty, UseValues = useValues, IsMultiSelect = isMultiSelect
            };
        }

        public static PropertyModel CreateCalendarProperty(string name, string groupName, string label, int tabOrder, ItemScope scope, List<SimpleCalendarModel> calendars)
        {
            // The property starts with a null value. Each calendar becomes an option keyed by its
            // CalendarId string; a null list throws.
            var property = CreateProperty(name, label, groupName, tabOrder, scope, null);
            property.ControlType = ControlType.ComboBox;
            property.ListOptions = calendars.Select(calendar => new SelectListItem { Value = calendar.CalendarId.ToString(), Text = calendar.Name }).ToList();
            return property;
        }
    }
}
