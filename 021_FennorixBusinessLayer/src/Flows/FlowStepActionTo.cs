using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A recipient of a flow step action.
    /// </summary>
    public class FlowStepActionTo
    {
        public Guid Id { get; set; }
    }
}
