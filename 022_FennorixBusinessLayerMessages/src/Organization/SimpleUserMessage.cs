using System;
using System.Xml.Serialization;
using Qframework.Common.Collections;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// A user in short form, with its extended properties.
    /// </summary>
    [Serializable]
    public class SimpleUserMessage
    {
        /// <summary>
        /// Starts as an empty dictionary, but the setter can still replace it, including with null.
        /// </summary>
        private XmlSerializableDictionary<string, string> extendedProperties = new XmlSerializableDictionary<string, string>();

        /// <summary>
        /// Id and IsEnabled are written as XML attributes; the other properties are written as
        /// child elements.
        /// </summary>
        [XmlAttribute]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string LoginName { get; set; }

        public string Email { get; set; }

        [XmlAttribute]
        public bool IsEnabled { get; set; }

        public XmlSerializableDictionary<string, string> ExtendedProperties { get { return extendedProperties; } set { extendedProperties = value; } }
    }
}
