using System.Collections.Generic;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// Radio buttons that each show their own control, keyed by the option's value.
    /// </summary>
    public class BPMComplexRadioButtonModel : BPMPropertyModel
    {
        public Dictionary<string, PropertyModel> Subcomponents { get; set; } = new Dictionary<string, PropertyModel>();
    }
}
