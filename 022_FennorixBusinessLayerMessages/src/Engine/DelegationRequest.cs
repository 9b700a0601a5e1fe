using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Engine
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

        public DelegationRequest()
        {
        }

        public DelegationRequest(Guid flowId, Guid flowStepId, Guid flowStepToId)
        {
            FlowId = flowId;
            FlowStepId = flowStepId;
            FlowStepToId = flowStepToId;
        }

        /// <summary>
        /// The users the task goes to; the back end's DelegateTask takes one at a time as DelegateUserId.
        /// </summary>
        public List<Guid> Addressees { get; set; } = new List<Guid>();

        public bool DelegateRoles { get; set; }

        public string Subject { get; set; }
    }
}
