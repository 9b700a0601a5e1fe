using System;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A physical file of a dossier.
    /// </summary>
    [Serializable]
    public class PhysicalFileMessage
    {
        [XmlAttribute]
        public Guid DossierId { get; set; }

        [XmlAttribute]
        public Guid FileId { get; set; }

        public String FileName { get; set; }
    }
}
