/*
 * Carries the ids that name one flow attachment and its place in a flow; its public properties
 * satisfy IFlowRequest, ITaskRequest and IAttachmentRequest, so code written against those
 * interfaces reads this request directly.
 */
using System;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names one attachment of a flow, and the task or stage it is handled from.
    /// </summary>
    [Serializable]
    public class AttachmentRequest : BaseRequestWithSession, IAttachmentRequest, IFlowRequest, ITaskRequest
    {
        [XmlAttribute]
        public Guid FlowId { get; set; }

        [XmlAttribute]
        public Guid FlowStepId { get; set; }

        [XmlAttribute]
        public Guid FlowStepToId { get; set; }

        [XmlAttribute]
        public Guid StepId { get; set; }

        [XmlAttribute]
        public Guid StageId { get; set; }

        [XmlAttribute]
        public Guid AttachId { get; set; }

        [XmlAttribute]
        public int AttachVersion { get; set; }

        /// <summary>
        /// Without XmlAttribute, XML serialization writes Name as a child element rather than an
        /// attribute.
        /// </summary>
        public string Name { get; set; }
    }
}
