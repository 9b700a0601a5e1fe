using System;
using System.Xml.Serialization;
using Qframework.Common;

namespace Qframework.BusinessLayer.Messages.Interaction
{
    /// <summary>
    /// An attachment of an interaction, identified by its id and name.
    /// </summary>
    [Serializable]
    public class AttachmentMessageBase
    {
        [XmlAttribute]
        public Guid AttachId { get; set; }

        public string Name { get; set; }

        [XmlAttribute]
        public int AttachVersion { get; set; }

        /// <summary>
        /// The attachment's id under the name the document data helpers read it by.
        /// </summary>
        public Guid Id { get { return AttachId; } }

        /// <summary>
        /// The attachment's version under the name the document data helpers read it by.
        /// </summary>
        public int VersionNumber { get { return AttachVersion; } }

        public byte[] Content { get; set; }

        [XmlAttribute]
        public ItemStatus Status { get; set; }

        [XmlAttribute]
        public Guid CreatedBy { get; set; }

        [XmlAttribute]
        public Guid ModifiedBy { get; set; }
    }
}
