using System;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Engine
{
    /// <summary>
    /// Names one thread of a flow, and the tenant when it is sent inside the engine without a
    /// session.
    /// </summary>
    [Serializable]
    public class FlowThreadRequest : BaseRequestWithSession, IFlowRequest
    {
        public FlowThreadRequest()
        {
        }

        public FlowThreadRequest(Guid flowId, Guid threadId)
        {
            FlowId = flowId;
            ThreadId = threadId;
        }

        public FlowThreadRequest(Guid flowId, Guid threadId, Guid tenantId) : this(flowId, threadId)
        {
            TenantId = tenantId;
        }

        [XmlAttribute]
        public Guid FlowId { get; set; }

        [XmlAttribute]
        public Guid ThreadId { get; set; }

        [XmlAttribute]
        public Guid TenantId { get; set; }
    }
}
