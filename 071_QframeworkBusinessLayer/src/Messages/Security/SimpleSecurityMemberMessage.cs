/*
 * Carries a security member's identity, text and kind flags; the kind property in another part of
 * the class reads these flags, and XML serialization writes Id and the flags as attributes.
 */
using System;
using System.Xml.Serialization;

namespace Qframework.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A security member in short form: a user, a group, an organization node or a work queue.
    /// </summary>
    [Serializable]
    public partial class SimpleSecurityMemberMessage
    {
        public SimpleSecurityMemberMessage()
        {
        }

        /// <summary>
        /// The flags are not exclusive: isGroup and isNode both true still gives a Node kind,
        /// because work queue, then node, are checked first.
        /// </summary>
        public SimpleSecurityMemberMessage(Guid id, string name, string description, bool isGroup, bool isNode, bool isWorkQueue)
        {
            Id = id;
            Name = name;
            Description = description;
            IsGroup = isGroup;
            IsNode = isNode;
            IsWorkQueue = isWorkQueue;
        }

        [XmlAttribute]
        public Guid Id { get; set; }

        /// <summary>
        /// Name and Description have no XmlAttribute, so they serialize as child elements.
        /// </summary>
        public string Name { get; set; }

        public string Description { get; set; }

        [XmlAttribute]
        public bool IsGroup { get; set; }

        [XmlAttribute]
        public bool IsNode { get; set; }

        [XmlAttribute]
        public bool IsWorkQueue { get; set; }
    }
}
