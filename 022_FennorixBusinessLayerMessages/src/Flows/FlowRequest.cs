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
        /// <summary>
        /// The parameterless constructor leaves FlowId as Guid.Empty until it is set.
        /// </summary>
        public FlowRequest()
        {
        }

        public FlowRequest(Guid flowId)
        {
            FlowId = flowId;
        }

        public Guid FlowId { get; set; }
    }
}
