using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// One entry of an organization node's log: what was done on the node, by whom and when.
    /// </summary>
    [Serializable]
    public class OrganizationNodeLogEntryResponse
    {
        [XmlAttribute]
        public Guid NodeId { get; set; }

        public string NodeName { get; set; }

        public string ActionName { get; set; }

        [XmlAttribute]
        public Guid MemberId { get; set; }

        public string MemberName { get; set; }

        [XmlAttribute]
        public DateTime TimeStamp { get; set; }
    }
}
