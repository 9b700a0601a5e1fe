using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// A group: the request that names it by GroupId and the reply that describes it with the ids
    /// of its members.
    /// </summary>
    [Serializable]
    public partial class GroupRequestResponse : BaseRequestWithSession
    {
        public GroupRequestResponse()
        {
        }

        public GroupRequestResponse(Guid groupId)
        {
            GroupId = groupId;
        }

        public GroupRequestResponse(Guid nodeId, Guid groupId) : this(groupId)
        {
            NodeId = nodeId;
        }

        [XmlAttribute]
        public Guid GroupId { get; set; }

        [XmlAttribute]
        public Guid NodeId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        [XmlAttribute]
        public bool Enabled { get; set; }

        public string LdapPath { get; set; }

        public List<Guid> Members { get; set; } = new List<Guid>();
    }
}
