using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A timed action (reminder, alert) of a flow step.
    /// </summary>
    public class FlowStepAction
    {
        public Guid Id { get; set; }
    }
}
