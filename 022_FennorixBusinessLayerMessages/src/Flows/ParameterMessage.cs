using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A named parameter passed to an integration or a bot, with its value as text.
    /// </summary>
    [Serializable]
    public class ParameterMessage
    {
        [XmlAttribute]
        public string Name { get; set; }

        public string Value { get; set; }

        [XmlAttribute]
        public string DataType { get; set; }
    }
}
