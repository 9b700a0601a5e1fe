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

        /// <summary>
        /// The addressee's name and whether it is a work queue; when the task was answered, and
        /// when its notice was dispatched, delivered and read (the tracking page shows them).
        /// </summary>
        public string UserName { get; set; }

        public bool IsWorkQueue { get; set; }

        public DateTime? Responded { get; set; }

        public DateTime? Dispatched { get; set; }

        public DateTime? Delivered { get; set; }

        public DateTime? Read { get; set; }
    }
}
