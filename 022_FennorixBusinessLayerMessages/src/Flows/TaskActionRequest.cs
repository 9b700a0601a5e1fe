using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// An action on a task: a reminder, an alert, or an assignment to the addressees given.
    /// </summary>
    [Serializable]
    public class TaskActionRequest : BaseRequestWithSession, IFlowRequest, ITaskRequest
    {
        public Guid FlowId { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid FlowStepToId { get; set; }

        public List<Guid> Addressees { get; set; } = new List<Guid>();

        public string Message { get; set; }
    }
}
