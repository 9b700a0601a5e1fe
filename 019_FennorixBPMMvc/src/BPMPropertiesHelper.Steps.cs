using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// The properties of the steps' panels: the timed action's timer and addressees, the formula
    /// builder's labels and numbers.
    /// </summary>
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// A label of the form, with no value.
        /// </summary>
        public static BPMPropertyModel CreateProperty(string name, string label, string groupName, int tabOrder)
        {
            return CreateProperty(name, label, groupName, tabOrder, ItemScope.NonVersionLevel, null);
        }

        /// <summary>
        /// A number that may be unset (empty).
        /// </summary>
        public static NumericPropertyModel CreateNumericProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, int decimals, decimal minimum, decimal maximum,
            decimal? value, string description, bool required)
        {
            var property = CreateNumericProperty(name, label, groupName, tabOrder, scope, decimals, minimum, maximum, value.GetValueOrDefault(), description, required);
            if (!value.HasValue)
                property.Value = string.Empty;
            return property;
        }

        /// <summary>
        /// A timer counted in days, with no data item to take its date from.
        /// </summary>
        public static TimeInfoPropertyModel CreateTimeInfoProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, Guid containerId, TimeInfo timeInfo, bool allowRelative)
        {
            return CreateTimeInfoProperty(name, label, groupName, tabOrder, scope, containerId, timeInfo, allowRelative, TimeUnit.Days, false);
        }

        public static BPMPropertyModel CreateRoleProperty(string name, string label, string groupName, List<Guid> roleIds, int tabOrder, ItemScope scope)
        {
            var property = CreateRoleProperty(name, label, groupName, roleIds, tabOrder);
            property.Scope = scope;
            return property;
        }
    }
}
