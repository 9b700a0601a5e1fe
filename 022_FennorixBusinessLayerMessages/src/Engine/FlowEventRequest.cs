using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Engine
{
    /// <summary>
    /// An event that reaches a flow: its waiting threads are evaluated again.
    /// </summary>
    [Serializable]
    public class FlowEventRequest : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public Guid TenantId { get; set; }

        public string EventName { get; set; }
    }
}
