using System;
using Fennorix.BusinessLayer.Organization;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// The alert of a flow stage sent to a member: on the stage's expected time, or once it is
    /// out of time; when it reached the member and when the member read it.
    /// </summary>
    public class FlowStageTo
    {
        public FlowStageTo()
        {
        }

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

        public DateTime? Read { get; set; }

        public User ReadBy { get; set; }
    }
}
