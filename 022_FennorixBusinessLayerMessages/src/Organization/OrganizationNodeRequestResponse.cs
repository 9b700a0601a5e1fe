using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// An organization node: the request that names it by NodeId and the reply that describes it,
    /// with its sub-nodes when they were asked for; nodes sort by name.
    /// </summary>
    [Serializable]
    public partial class OrganizationNodeRequestResponse : BaseRequestWithSession, IOrganizationNodeRequest, ISecurityMemberResponse, IComparable<OrganizationNodeRequestResponse>
    {
        public OrganizationNodeRequestResponse()
        {
        }

        public OrganizationNodeRequestResponse(Guid nodeId)
        {
            NodeId = nodeId;
        }

        [XmlAttribute]
        public Guid NodeId { get; set; }

        [XmlAttribute]
        public Guid ParentNodeId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        [XmlAttribute]
        public bool Enabled { get; set; } = true;

        [XmlAttribute]
        public bool IsWorkQueue { get; set; }

        public string LdapPath { get; set; }

        public List<OrganizationNodeRequestResponse> SubNodes { get; set; } = new List<OrganizationNodeRequestResponse>();

        public Guid Id => NodeId;

        /// <summary>
        /// A node with an id and a name.
        /// </summary>
        public bool IsValid()
        {
            return NodeId != Guid.Empty && !string.IsNullOrEmpty(Name);
        }

        public int CompareTo(OrganizationNodeRequestResponse other)
        {
            return string.Compare(Name, other?.Name, StringComparison.CurrentCulture);
        }
    }
}
