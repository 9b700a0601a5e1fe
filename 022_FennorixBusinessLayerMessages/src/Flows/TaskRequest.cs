using System;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names one task: the flow, its step and the step's addressee, with the template and version
    /// of the flow.
    /// </summary>
    [Serializable]
    public class TaskRequest : BaseRequestWithSession, IFlowRequest, ITaskRequest
    {
        public TaskRequest()
        {
        }

        public TaskRequest(Guid flowId, Guid flowStepId, Guid flowStepToId)
        {
            FlowId = flowId;
            FlowStepId = flowStepId;
            FlowStepToId = flowStepToId;
        }

        [XmlAttribute]
        public Guid FlowId { get; set; }

        [XmlAttribute]
        public Guid FlowStepId { get; set; }

        [XmlAttribute]
        public Guid FlowStepToId { get; set; }

        [XmlAttribute]
        public Guid TemplateId { get; set; }

        [XmlAttribute]
        public Guid VersionId { get; set; }
    }
}
