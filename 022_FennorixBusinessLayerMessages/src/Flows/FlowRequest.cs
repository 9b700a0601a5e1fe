using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A request about one flow.
    /// </summary>
    [Serializable]
    public class FlowRequest : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }
    }
}
