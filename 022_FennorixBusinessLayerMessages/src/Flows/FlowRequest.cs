using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names a flow.
    /// </summary>
    [Serializable]
    public class FlowRequest : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }
    }
}
