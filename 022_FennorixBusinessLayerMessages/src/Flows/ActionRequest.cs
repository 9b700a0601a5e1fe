using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names the task whose actions are read.
    /// </summary>
    [Serializable]
    public class ActionRequest : BaseRequestWithSession, IFlowRequest, ITaskRequest
    {
        public Guid FlowId { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid FlowStepToId { get; set; }
    }
}
