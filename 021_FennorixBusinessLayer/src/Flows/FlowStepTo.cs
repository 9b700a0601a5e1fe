using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// One addressee of a flow step: its state, its progress and the response it gave.
    /// </summary>
    public class FlowStepTo
    {
        public Guid FlowStepToId { get; set; }

        public Guid Id { get { return FlowStepToId; } set { FlowStepToId = value; } }

        public Guid FlowStepId { get; set; }

        public Guid FlowId { get; set; }

        public StepToStatus Status { get; set; }

        public byte Progress { get; set; }

        public string ResponseKey { get; set; }

        public bool IsExternal { get; set; }

        public Guid? UserId { get; set; }

        /// <summary>
        /// The user who checked the work-queue task out (its lock holder); null when nobody has.
        /// </summary>
        public Guid? LockedById { get; set; }

        public string Comments { get; set; }
    }
}
