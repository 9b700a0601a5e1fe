using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A flow in short form, as returned when one is started or listed.
    /// </summary>
    [Serializable]
    public class FlowResponse
    {
        [XmlAttribute]
        public Guid FlowId { get; set; }

        [XmlAttribute]
        public long FlowCorrelativeId { get; set; }

        public string FlowName { get; set; }
    }
}
