using Fennorix.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A span of time drawn by QTimeSpan: its amount is the subcomponent, its unit chosen from a list,
    /// and, where offered, whether it recurs.
    /// </summary>
    public class TimeSpanModel : PropertyModel
    {
        public TimeUnit TimeUnits { get; set; }

        public bool HasRecurrent { get; set; }

        public bool Recurrent { get; set; }
    }
}
