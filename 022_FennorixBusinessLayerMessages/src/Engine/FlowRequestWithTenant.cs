using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Engine
{
    /// <summary>
    /// Names a flow of a tenant, for operations that run without a session.
    /// </summary>
    [Serializable]
    public class FlowRequestWithTenant : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public Guid TenantId { get; set; }
    }
}
