using System;
using System.Xml.Serialization;
using Qframework.BusinessLayer.Messages.Interaction;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// An attachment of a flow, with the task it is added or changed from.
    /// </summary>
    [Serializable]
    public class AttachmentMessage : AttachmentMessageBase, IAttachmentRequest, IFlowRequest, ITaskRequest, Qframework.BackEnd.Messages.Interfaces.IRequestWithSession
    {
        /// <summary>
        /// The caller's session, which the host's pipeline hands to the action.
        /// </summary>
        [XmlAttribute]
        public Guid SessionId { get; set; }

        [XmlAttribute]
        public Guid FlowId { get; set; }

        [XmlAttribute]
        public Guid FlowStepId { get; set; }

        [XmlAttribute]
        public Guid FlowStepToId { get; set; }

        Guid IAttachmentRequest.AttachId
        {
            get { return AttachId; }
        }

        string IAttachmentRequest.Name
        {
            get { return Name; }
        }
    }
}
