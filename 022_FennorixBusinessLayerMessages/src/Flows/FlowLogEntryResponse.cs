using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// One entry of a flow's log: what was done, by whom and when.
    /// </summary>
    [Serializable]
    public class FlowLogEntryResponse
    {
        [XmlAttribute]
        public Guid Id { get; set; }

        public string ActionName { get; set; }

        [XmlAttribute]
        public Guid MemberId { get; set; }

        public string MemberName { get; set; }

        [XmlAttribute]
        public DateTime TimeStamp { get; set; }
    }
}
