using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BusinessLayer.Messages.Interaction;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A flow as it is started, shown and edited: its template and version, its title, and its
    /// data, roles and attachments.
    /// </summary>
    [Serializable]
    public class FlowMessage : InteractionMessage, IFlowRequest, Qframework.BackEnd.Messages.Interfaces.IRequestWithSession
    {
        /// <summary>
        /// The caller's session, which the host's pipeline hands to the action.
        /// </summary>
        [XmlAttribute]
        public Guid SessionId { get; set; }

        /// <summary>
        /// The lists start empty, not null.
        /// </summary>
        private List<AttachmentMessageBase> attachments = new List<AttachmentMessageBase>();
        private List<RoleMessageBase> roles = new List<RoleMessageBase>();

        /// <summary>
        /// Members marked XmlAttribute serialize as attributes. The rest, such as FlowName and the
        /// lists, serialize as child elements.
        /// </summary>
        [XmlAttribute]
        public Guid FlowId { get; set; }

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

        [XmlAttribute]
        public FlowImportance Importance { get; set; }

        public string Flag { get; set; }

        /// <summary>
        /// A byte, so values run 0–255. Nothing here checks a narrower range.
        /// </summary>
        [XmlAttribute]
        public byte FlowProgress { get; set; }

        [XmlAttribute]
        public DateTime StartDate { get; set; }

        [XmlAttribute]
        public Guid StarterUser { get; set; }

        /// <summary>
        /// The setter replaces the list, and nothing here rejects null.
        /// </summary>
        public List<RoleMessageBase> Roles { get { return roles; } set { roles = value; } }

        public List<AttachmentMessageBase> Attachments { get { return attachments; } set { attachments = value; } }
    }
}
