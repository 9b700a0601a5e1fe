/*
 * Lighter procedure message that derives from BaseRequestWithSession. It carries identity, texts,
 * an enabled flag, a section id and a default version, and serializes Id and IsEnabled as XML
 * attributes.
 */
using System;
using System.Xml.Serialization;

using Qframework.BackEnd.Messages;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    [Serializable]
    public class SimpleProcedureMessage : BaseRequestWithSession
    {
        [XmlAttribute]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        [XmlAttribute]
        public bool IsEnabled { get; set; }

        public Guid SectionId { get; set; }

        public SimpleProcedureVersionMessage DefaultVersion { get; set; }
    }
}
