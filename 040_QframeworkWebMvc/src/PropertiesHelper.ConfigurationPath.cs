using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc
{
    public static partial class PropertiesHelper
    {
        /// <summary>
        /// A text property kept at <paramref name="configurationPath"/> of its item's configuration.
        /// </summary>
        public static PropertyModel CreateProperty(string name, string propertyName, string groupName, int position, ItemScope scope, string value,
                                                   string nameTypeDescription, string type, string configurationPath, string toolTip = null)
        {
            // The nine arguments pick the basic overload, which needs no defaulted parameter. With
            // one more argument, this call would resolve to this method itself.
            var property = CreateProperty(name, propertyName, groupName, position, scope, value, null, null, toolTip);
            property.ConfigurationPath = configurationPath;
            return property;
        }
    }
}
