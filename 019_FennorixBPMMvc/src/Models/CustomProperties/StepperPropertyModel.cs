using System.Collections.Generic;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A property shown as a stepper: one form of properties per step.
    /// </summary>
    public class StepperPropertyModel : PropertyModel
    {
        public List<SimpleFormModel> Steps { get; set; } = new List<SimpleFormModel>();
    }
}
