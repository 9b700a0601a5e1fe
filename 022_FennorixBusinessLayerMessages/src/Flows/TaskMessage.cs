using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BusinessLayer.Messages.Interaction;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A task as it is shown and answered: the flow and template it belongs to, the answer given and
    /// the data, roles and attachments of the flow.
    /// </summary>
    [Serializable]
    public class TaskMessage : InteractionMessage, IFlowRequest, ITaskRequest, Qframework.BackEnd.Messages.Interfaces.IRequestWithSession
    {
        /// <summary>
        /// The caller's session, which the host's pipeline hands to the action.
        /// </summary>
        [XmlAttribute]
        public Guid SessionId { get; set; }

        private List<AttachmentMessageBase> attachments = new List<AttachmentMessageBase>();
        private List<RoleMessageBase> roles = new List<RoleMessageBase>();

        [XmlAttribute]
        public Guid FlowId { get; set; }

        [XmlAttribute]
        public Guid FlowStepId { get; set; }

        [XmlAttribute]
        public Guid FlowStepToId { get; set; }

        public string ResponseKey { get; set; }

        public string FlowComment { get; set; }

        [XmlAttribute]
        public byte Progress { get; set; }

        public string TaskName { get; set; }

        public string TaskDescription { get; set; }

        public string TaskSubject { get; set; }

        [XmlAttribute]
        public long FlowCorrelativeId { get; set; }

        public string FlowName { get; set; }

        public string FlowDescription { get; set; }

        [XmlAttribute]
        public Guid TemplateId { get; set; }

        [XmlAttribute]
        public Guid VersionId { get; set; }

        public string TemplateName { get; set; }

        public string TemplateDescription { get; set; }

        public string TemplateVersionName { get; set; }

        public string TemplateVersionDescription { get; set; }

        public List<RoleMessageBase> Roles { get { return roles; } set { roles = value; } }

        public List<AttachmentMessageBase> Attachments { get { return attachments; } set { attachments = value; } }
    }
}
