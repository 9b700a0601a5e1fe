using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A thread of a flow and the step it stands at.
    /// </summary>
    public class FlowThreadModel
    {
        public Guid FlowId { get; set; }
        public Guid ThreadId { get; set; }
        public Guid ContainerId { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public FlowStepModel FlowStep { get; set; } = new FlowStepModel();
    }
}
