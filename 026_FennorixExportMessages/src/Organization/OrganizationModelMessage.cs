using System;
using System.Xml.Serialization;

namespace Fennorix.Export.Messages.Organization
{
    /// <summary>
    /// An exported part of the organization: a node with its sub-nodes, groups and users.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class OrganizationModelMessage
    {
        public OrganizationNodeMessage Node { get; set; }
    }
}
