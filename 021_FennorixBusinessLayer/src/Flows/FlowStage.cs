using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A template stage a flow is or was in.
    /// </summary>
    public class FlowStage
    {
        public FlowStage(Flow flow, Guid stageId)
        {
            Flow = flow;
            StageId = stageId;
        }

        public Flow Flow { get; set; }

        public Guid StageId { get; set; }
    }
}
