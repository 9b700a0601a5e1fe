using System;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A movement (such as a loan) of a physical file.
    /// </summary>
    [Serializable]
    public class PhysicalFileMovementMessage
    {
        [XmlAttribute]
        public Guid FileId { get; set; }
    }
}
