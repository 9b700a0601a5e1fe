using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A step of a template's graph: its class, configuration, drawing and responses as XML, and the
    /// scope of its data and roles.
    /// </summary>
    [Serializable]
    public class TemplateStepMessage
    {
        [NonSerialized]
        private XmlDocument configurationXml = new XmlDocument();
        [NonSerialized]
        private XmlDocument graphicConfigurationXml = new XmlDocument();
        [NonSerialized]
        private XmlDocument responsesXml = new XmlDocument();

        // XmlDocument is not serializable: a binary copy (remoting) carries the three documents as
        // their text.
        private string[] serializedXml;

        [XmlAttribute]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        [XmlAttribute]
        public Guid TemplateStepClassId { get; set; }

        public Guid? ParentTemplateStepId { get; set; }

        /// <summary>
        /// The custom form the step shows; empty when it shows none.
        /// </summary>
        public Guid CustomFormId { get; set; }

        public Guid StageId { get; set; }

        public Guid ReferencedWorkletId { get; set; }

        /// <summary>
        /// A user step's addressees are mailed as it begins (the designer's "Sends notifications").
        /// </summary>
        public bool SendsNotifications { get; set; }

        public XmlDocument ConfigurationXml { get { return configurationXml; } set { configurationXml = value; } }

        public XmlDocument GraphicConfigurationXml { get { return graphicConfigurationXml; } set { graphicConfigurationXml = value; } }

        public XmlDocument ResponsesXml { get { return responsesXml; } set { responsesXml = value; } }

        public ScopeMessage Scope { get; set; }

        /// <summary>
        /// The template roles a user step is addressed to, in order.
        /// </summary>
        public System.Collections.Generic.List<Guid> AddresseeRoles { get; set; } = new System.Collections.Generic.List<Guid>();

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            serializedXml = new[] { configurationXml?.OuterXml, graphicConfigurationXml?.OuterXml, responsesXml?.OuterXml };
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            configurationXml = SerializationUtility.ToDocument(serializedXml?[0]);
            graphicConfigurationXml = SerializationUtility.ToDocument(serializedXml?[1]);
            responsesXml = SerializationUtility.ToDocument(serializedXml?[2]);
            serializedXml = null;
        }
    }
}
