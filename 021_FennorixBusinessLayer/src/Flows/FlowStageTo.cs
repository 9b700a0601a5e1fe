using System;
using Fennorix.BusinessLayer.Organization;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A stage alert of a flow to one security member: sent when the stage's expected time comes
    /// (IsExpectedTime) or when it is overdue, and when and by whom it was delivered and read.
    /// </summary>
    public class FlowStageTo
    {
        public FlowStageTo(FlowStage stage, Guid memberId, bool isExpectedTime)
        {
            Stage = stage;
            MemberId = memberId;
            IsExpectedTime = isExpectedTime;
        }

        public FlowStage Stage { get; set; }

        public Guid MemberId { get; set; }

        public bool IsExpectedTime { get; set; }

        public DateTime? Delivered { get; set; }

        public DateTime? PushDelivered { get; set; }

        public DateTime? Read { get; set; }

        public User ReadBy { get; set; }
    }
}
