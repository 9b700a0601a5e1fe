/*
 * Two overloads convert one argument into the form the main builders take and pass every other
 * argument through unchanged.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// The forms in which the system admin site's panels give a check box list's values and a numeric field's bounds.
    /// </summary>
    public static partial class PropertiesHelper
    {
        public static SelectPropertyModel CreateCheckBoxListProperty(string name, string label, string groupName, List<SelectListItem> items, int tabOrder, ItemScope scope, List<string> values, string toolTip = null)
        {
            // The values are joined into one comma-separated string, so ["a","b"] becomes "a,b"; a
            // null list stays null instead of becoming an empty string.
            return CreateCheckBoxListProperty(name, label, groupName, items, tabOrder, scope, values == null ? null : string.Join(",", values), toolTip);
        }

        public static NumericPropertyModel CreateNumericProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, bool allowDecimals,
                                                                 decimal? minimumValue, decimal? maximumValue, decimal? value)
        {
            // The decimals flag is passed on as 1 for true and 0 for false.
            return CreateNumericProperty(name, label, groupName, tabOrder, scope, allowDecimals ? 1 : 0, minimumValue, maximumValue, value);
        }
    }
}
