using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A stage a flow has gone through: the template stage and when it opened and closed.
    /// </summary>
    public class FlowStage
    {
        public FlowStage()
        {
        }

        public FlowStage(Flow flow, Guid id)
        {
            Id = id;
            FlowId = flow.Id;
        }

        public Guid Id { get; set; }

        public Guid FlowId { get; set; }

        public Guid TemplateStageId { get; set; }

        public DateTime TimeStarted { get; set; }

        public DateTime? TimeEnded { get; set; }
    }
}
