using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// An assignee of a flow step (a task) with its status and response.
    /// </summary>
    [Serializable]
    public class FlowStepToMessage
    {
        public Guid FlowStepToId { get; set; }

        public Guid? UserId { get; set; }

        public StepToStatus Status { get; set; }

        public byte Progress { get; set; }

        public string ResponseKey { get; set; }

        public string Comments { get; set; }
    }
}
