using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc
{
    public static partial class PropertiesHelper
    {
        /// <summary>
        /// A complex checkbox in the default scope.
        /// </summary>
        public static ComplexCheckboxModel CreateComplexCheckBoxProperty(string name, string label, string groupName, int tabOrder, bool readOnly, bool value,
                                                                         PropertyModel subcomponent, bool showBlockedSubComponentReadOnly = false, bool blockOnUnCheck = true)
        {
            // Scope is DefaultScope (ItemScope.All). By default the sub-component is blocked while
            // the box is unchecked.
            return CreateComplexCheckBoxProperty(name, label, groupName, tabOrder, DefaultScope, readOnly, value, subcomponent, showBlockedSubComponentReadOnly, blockOnUnCheck);
        }
    }
}
