using System;
using System.Xml.Serialization;

namespace Qframework.BusinessLayer.Messages.Interaction
{
    /// <summary>
    /// One value of a data, at its instance number (0 for a single value, 1..n for an array).
    /// </summary>
    [Serializable]
    public class DataInstanceMessage
    {
        [XmlAttribute]
        public int Instance { get; set; }

        public string Value { get; set; }
    }
}
