using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A task of a work queue that a user checks out or in.
    /// </summary>
    [Serializable]
    public class WorkQueueTaskRequest : BaseRequestWithSession, IFlowRequest, ITaskRequest
    {
        public WorkQueueTaskRequest()
        {
        }

        public WorkQueueTaskRequest(Guid flowId, Guid flowStepId, Guid flowStepToId)
        {
            FlowId = flowId;
            FlowStepId = flowStepId;
            FlowStepToId = flowStepToId;
        }

        public Guid FlowId { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid FlowStepToId { get; set; }
    }
}
