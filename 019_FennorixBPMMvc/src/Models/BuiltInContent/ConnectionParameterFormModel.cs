using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.BuiltInContent;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.BuiltInContent
{
    /// <summary>
    /// The form of a connection parameter type: one text box per field of the type.
    /// </summary>
    public class ConnectionParameterFormModel
    {
        public List<ConnectionParameterFieldResponse> Fields { get; set; } = new List<ConnectionParameterFieldResponse>();
        public string PartialView { get; set; }
        public string DocumentationLink { get; set; }
        public Dictionary<string, string> Values { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Each field becomes one property, and its tab order is the field's index in Fields.
        /// </summary>
        public List<PropertyModel> GetProperties()
        {
            return Fields.Select((field, i) =>
            {
                string value;
                // A field with no entry in Values gets a null value. The lookup uses the
                // dictionary's comparer, which is case-sensitive by default.
                Values.TryGetValue(field.Name, out value);
                var property = PropertiesHelper.CreateProperty(field.Name, field.DisplayName, "ConnectionParameters", i, field.IsRequired ? ItemScope.Required : ItemScope.Create, value, field.HelpMessage, string.Empty, string.Empty);
                // The tooltip is set after creation, so it replaces anything CreateProperty put
                // there.
                property.ToolTip = field.Tooltip;
                return property;
            }).ToList();
        }
    }
}
