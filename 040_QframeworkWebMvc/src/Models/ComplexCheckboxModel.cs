using System.Collections.Generic;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A checkbox with a sub-component, which checking (BlocksOnCheck) or unchecking (BlocksOnUnCheck) blocks.
    /// </summary>
    public class ComplexCheckboxModel : SimpleInteractionItemModel
    {
        public ComplexCheckboxModel()
        {
            ExtendedControlType = ExtendedControlType.ComplexCheckbox;
        }

        public bool BlocksOnCheck { get; set; }
        public bool BlocksOnUnCheck { get; set; }
        public bool ShowBlockedSubComponentReadOnly { get; set; }
        public bool HideSubcomponentOnBlock { get; set; }
    }
}
