using System;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names the alert of a flow's stage sent to a member: on its expected time, or once out of it.
    /// </summary>
    [Serializable]
    public class FlowStageToRequest : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public Guid StageId { get; set; }

        public Guid MemberId { get; set; }

        public bool IsExpectedTime { get; set; }
    }
}
