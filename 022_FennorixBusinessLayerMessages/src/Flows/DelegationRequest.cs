using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Hands a task over to another user.
    /// </summary>
    [Serializable]
    public class DelegationRequest : BaseRequestWithSession, IFlowRequest, ITaskRequest
    {
        public Guid FlowId { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid FlowStepToId { get; set; }

        public Guid DelegateUserId { get; set; }
    }
}
