/*
 * Holds a flow status with a count and a flag; XmlSerializer writes the status and count as
 * attributes and the flag as an element.
 */
using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class FlowLoadResponse
    {
        [XmlAttribute]
        public Common.FlowStatus Status { get; set; }
        public string Flag { get; set; }
        [XmlAttribute]
        public int Count { get; set; }
    }
}
