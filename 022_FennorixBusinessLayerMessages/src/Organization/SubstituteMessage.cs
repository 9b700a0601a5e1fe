using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// A substitution of a user: the member who stands in, from one date to another.
    /// </summary>
    [Serializable]
    public class SubstituteMessage
    {
        [XmlAttribute]
        public Guid MemberId { get; set; }

        [XmlAttribute]
        public DateTime From { get; set; }

        [XmlAttribute]
        public DateTime To { get; set; }
    }
}
