using System.Collections.Generic;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.SAM.Mvc.Helpers
{
    /// <summary>
    /// The system admin site's form properties, in the argument order its panels give them.
    /// </summary>
    public static class SAMPropertiesHelper
    {
        public static TablePropertyModel CreateTableProperty(string name, string label, string groupName, int tabOrder, ItemScope scope,
            Dictionary<string, Dictionary<string, ItemActionModel>> actions, List<ColumnModel> columns, object dataList)
        {
            return PropertiesHelper.CreateTableProperty(name, label, groupName, tabOrder, scope, columns, dataList, actions);
        }

        /// <summary>
        /// A label whose HTML attributes the panel adds to.
        /// </summary>
        public static SimpleInteractionItemModel CreateLabelProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, string value, string toolTip = null, string cssClass = null)
        {
            var property = PropertiesHelper.CreateLabelProperty(name, label, groupName, tabOrder, scope, value, toolTip, cssClass);
            property.HtmlAttributes = property.HtmlAttributes ?? new Dictionary<string, object>();
            return property;
        }
    }
}
