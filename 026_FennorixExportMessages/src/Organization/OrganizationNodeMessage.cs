using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fennorix.Export.Messages.Organization
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class OrganizationNodeMessage : ILdapItem
    {
        public string Name { get; set; }
        public string LdapPath { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        /// <summary>
        /// These lists start empty rather than null, so a node without sub-nodes, groups or users
        /// can be walked without null checks.
        /// </summary>
        public List<OrganizationNodeMessage> SubNodes { get; set; } = new List<OrganizationNodeMessage>();
        public List<GroupMessage> Groups { get; set; } = new List<GroupMessage>();
        public List<UserMessage> Users { get; set; } = new List<UserMessage>();
    }
}
