using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A check box that, once ticked, shows the property whose values may be chosen.
    /// </summary>
    public partial class BPMComplexCheckboxModel : BPMPropertyModel
    {
        public PropertyModel PropertiesToBeSelected { get; set; }

        public bool AllowCommonProperty { get; set; }

        public bool UseValues { get; set; }

        public bool IsMultiSelect { get; set; }
    }
}
