using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// The properties of the component integrations' and data sources' panels.
    /// </summary>
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// Names of the formatters a property can use; the second one is the hidden one.
        /// </summary>
        public const string FormatterDefault = "defaultFormatter";
        public const string Hidden = "hiddenFormatter";

        /// <summary>
        /// The label is rendered only when one is given, so a null or empty label yields a bare
        /// radio button.
        /// </summary>
        public static BPMComplexRadioButtonModel CreateComplexRadioButtonProperty(string name, string label, string groupName, int tabOrder, ItemScope itemScope = ItemScope.All)
        {
            return new BPMComplexRadioButtonModel { Name = name, Label = label, GroupName = groupName, TabOrder = tabOrder, Scope = itemScope, ControlType = ControlType.RadioButton, RenderLabel = !string.IsNullOrEmpty(label) };
        }

        /// <summary>
        /// The subcomponent and the triggering flag pass straight through to the checkbox model. A
        /// null or empty label hides the label.
        /// </summary>
        public static BPMComplexCheckboxModel CreateComplexCheckBoxProperty(string name, string label, string groupName, int tabOrder, ItemScope scope,
            bool enableHtmlFilteringReferencing, bool triggering, PropertyModel subComponent)
        {
            return new BPMComplexCheckboxModel
            {
                Name = name, Label = label, GroupName = groupName, TabOrder = tabOrder, Scope = scope, ControlType = ControlType.CheckBox, RenderLabel = !string.IsNullOrEmpty(label),
                Subcomponent = subComponent, Triggering = triggering
            };
        }
    }
}
