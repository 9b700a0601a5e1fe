using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names a step of a flow.
    /// </summary>
    [Serializable]
    public class FlowStepRequest : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public Guid StepId { get; set; }

        /// <summary>
        /// With this constructor, both FlowId and StepId stay Guid.Empty until they are set.
        /// </summary>
        public FlowStepRequest()
        {
        }

        public FlowStepRequest(Guid flowId, Guid stepId)
        {
            FlowId = flowId;
            StepId = stepId;
        }
    }
}
