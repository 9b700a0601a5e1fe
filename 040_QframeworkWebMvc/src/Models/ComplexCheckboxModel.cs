using System.Collections.Generic;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A checkbox with a sub-component; checking or unchecking blocks the listed properties.
    /// </summary>
    public class ComplexCheckboxModel : SimpleInteractionItemModel
    {
        public ComplexCheckboxModel()
        {
            ExtendedControlType = ExtendedControlType.ComplexCheckbox;
        }

        public List<string> BlocksOnCheck { get; set; }
        public List<string> BlocksOnUnCheck { get; set; }
        public bool ShowBlockedSubComponentReadOnly { get; set; }
        public bool HideSubcomponentOnBlock { get; set; }
    }
}
