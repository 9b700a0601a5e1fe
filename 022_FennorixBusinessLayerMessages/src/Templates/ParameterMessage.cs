using System;
using System.Data;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A parameter an integration or a bot declares: its name, data type and direction.
    /// </summary>
    [Serializable]
    public class ParameterMessage
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string DataType { get; set; }

        [XmlAttribute]
        public ParameterDirection Direction { get; set; }
    }
}
