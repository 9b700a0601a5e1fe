using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The timed actions of a step, drawn by QTimedActions as their table.
    /// </summary>
    public class TimedActionsModel : PropertyModel
    {
        public TablePropertyModel TimedActionsTableModel { get; set; }
    }
}
