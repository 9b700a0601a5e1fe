/*
 * Carries attachment data for a flow step, adding template, flow and step identifiers that
 * XmlSerializer writes as attributes. It exposes the base attachment's identifier and name through
 * explicit read-only IAttachmentRequest members.
 */
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BusinessLayer.Messages.Interaction;
using Fennorix.BusinessLayer.Messages.Interfaces;
using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    [Serializable()]
    public class TempAttachmentMessage : AttachmentMessageBase, IAttachmentRequest, IFlowRequest, ITaskRequest
    {
        [XmlAttribute]
        public Guid TemplateId { get; set; }

        [XmlAttribute]
        public Guid FlowId { get; set; }
        
        [XmlAttribute]
        public Guid FlowStepId { get; set; }

        [XmlAttribute]
        public Guid FlowStepToId { get; set; }

        /// <summary>
        /// Explicit implementation: reachable only through an IAttachmentRequest reference, and
        /// forwards to the base value.
        /// </summary>
        Guid IAttachmentRequest.AttachId
        {
            get { return base.AttachId; }
        }

        string IAttachmentRequest.Name
        {
            get
            {
                return base.Name;
            }
        }
    }
}
