using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Engine
{
    /// <summary>
    /// Names the waiting steps of a flow an operation applies to.
    /// </summary>
    [Serializable]
    public class FlowStepOperationRequest : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public List<Guid> FlowStepIds { get; set; } = new List<Guid>();

        public string TemplateStepName { get; set; }

        public Guid TemplateStepId { get; set; }

        public FlowStepOperationRequest() { }

        public FlowStepOperationRequest(Guid flowId)
        {
            FlowId = flowId;
        }
    }
}
