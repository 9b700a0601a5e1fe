using System.Collections.Generic;
using Newtonsoft.Json;
using Qframework.Common;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// One property of a server-built form: where it sits (group, tab order), how it shows (label,
    /// scope, control) and the HTML attributes of its control.
    /// </summary>
    public class PropertyModel
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string GroupName { get; set; }
        public int TabOrder { get; set; }
        public ItemScope Scope { get; set; }
        public string ToolTip { get; set; }
        public string PlaceHolder { get; set; }
        public bool RenderLabel { get; set; } = true;
        public bool ShowInRightPanel { get; set; }
        public ControlType ControlType { get; set; }
        public ExtendedControlType ExtendedControlType { get; set; }
        public PropertyType PropertyType { get; set; }
        public string Value { get; set; }
        public string DefaultValue { get; set; }
        public string ConfigurationPath { get; set; }
        public IDictionary<string, object> HtmlAttributes { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// A property shown inside this one (for example the read-only view of a composite control).
        /// </summary>
        public PropertyModel Subcomponent { get; set; }

        /// <summary>
        /// Name of the client-side formatter that renders a value of this property in a table cell.
        /// </summary>
        public string GetFormatter()
        {
            switch (PropertyType)
            {
                case PropertyType.TwoOptions:
                    return "booleanFormatter";
                case PropertyType.EnumMultiSelect:
                    return "enumMultiSelectFormatter";
                case PropertyType.DateTime:
                    return "dateTimeFormatter";
                case PropertyType.Date:
                    return "dateFormatter";
                default:
                    return "textFormatter";
            }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
