using System;
using System.Xml;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A step of a template's graph: its class, configuration, drawing and responses as XML, and the
    /// scope of its data and roles.
    /// </summary>
    [Serializable]
    public class TemplateStepMessage
    {
        private XmlDocument configurationXml = new XmlDocument();
        private XmlDocument graphicConfigurationXml = new XmlDocument();
        private XmlDocument responsesXml = new XmlDocument();

        [XmlAttribute]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        [XmlAttribute]
        public Guid TemplateStepClassId { get; set; }

        public Guid? ParentTemplateStepId { get; set; }

        public XmlDocument ConfigurationXml { get { return configurationXml; } set { configurationXml = value; } }

        public XmlDocument GraphicConfigurationXml { get { return graphicConfigurationXml; } set { graphicConfigurationXml = value; } }

        public XmlDocument ResponsesXml { get { return responsesXml; } set { responsesXml = value; } }

        public ScopeMessage Scope { get; set; }
    }
}
