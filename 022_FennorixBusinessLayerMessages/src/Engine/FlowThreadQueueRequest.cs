using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Engine
{
    /// <summary>
    /// A thread to queue once the flow the engine is processing is done.
    /// </summary>
    [Serializable]
    public class FlowThreadQueueRequest : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public Guid ThreadId { get; set; }

        public Guid TenantId { get; set; }

        public Guid CurrentFlowId { get; set; }
    }
}
