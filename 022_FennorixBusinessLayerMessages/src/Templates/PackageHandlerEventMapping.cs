/*
 * Binds an event handler id to a package event type, both written as XML attributes. Equality and
 * hash use only HandlerId, so mappings with the same handler but different event types count as
 * equal and a hashed set keeps only one of them.
 */
using Fennorix.Common;
using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class PackageHandlerEventMapping
    {
        private Guid _handlerId;
        private EventType _eventType;

        /// <summary>
        /// Event handler id
        /// </summary>
        [XmlAttribute]
        public Guid HandlerId { get => _handlerId; set => _handlerId = value; }

        /// <summary>
        /// Package event type.
        /// </summary>
        [XmlAttribute]
        public EventType EventType { get => _eventType; set => _eventType = value; }

        public override bool Equals(object obj)
        {
            // Null or an object of another type fails this check and gives false.
            if (obj is PackageHandlerEventMapping)
            {
                return ((PackageHandlerEventMapping)obj).HandlerId.Equals(HandlerId);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return HandlerId.GetHashCode();
        }
    }
}
