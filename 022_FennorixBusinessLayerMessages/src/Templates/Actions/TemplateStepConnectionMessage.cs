using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    /// <summary>
    /// A connection of a template's graph, from a connector of one step to a connector of another.
    /// </summary>
    [Serializable]
    public class TemplateStepConnectionMessage
    {
        [XmlAttribute]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        [XmlAttribute]
        public Guid FromTemplateStepId { get; set; }

        [XmlAttribute]
        public string FromTemplateStepConnectorId { get; set; }

        [XmlAttribute]
        public Guid ToTemplateStepId { get; set; }

        [XmlAttribute]
        public string ToTemplateStepConnectorId { get; set; }

        [XmlAttribute]
        public bool IsDefault { get; set; }

        [XmlAttribute]
        public bool IsError { get; set; }

        [XmlAttribute]
        public bool IsTimeOut { get; set; }

        [XmlAttribute]
        public bool IsAssociation { get; set; }

        /// <summary>
        /// The field: target puts NonSerialized on the auto-property's backing field, so binary
        /// serialization skips the XmlDocument.
        /// </summary>
        [field: NonSerialized]
        public XmlDocument GraphicConfigurationXml { get; set; }

        // XmlDocument is not serializable: a binary copy (remoting) carries the drawing as its text.
        private string serializedGraphicConfiguration;

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // A null document gives null text, which comes back as a null document.
            serializedGraphicConfiguration = GraphicConfigurationXml?.OuterXml;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            GraphicConfigurationXml = serializedGraphicConfiguration == null ? null : Qframework.Common.SerializationUtility.ToDocument(serializedGraphicConfiguration);
            // Cleared so that, once deserialized, the document is the only copy of the drawing.
            serializedGraphicConfiguration = null;
        }
    }
}
