using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// One stage alert of a flow: its stage, the member it went to, and whether it is the
    /// expected-time alert or the overdue one.
    /// </summary>
    [Serializable]
    public class FlowStageToRequest : BaseRequestWithSession
    {
        public Guid FlowId { get; set; }

        public Guid StageId { get; set; }

        public Guid MemberId { get; set; }

        public bool IsExpectedTime { get; set; }
    }
}
