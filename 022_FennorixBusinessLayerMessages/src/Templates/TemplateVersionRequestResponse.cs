using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using Fennorix.BusinessLayer.Messages.Templates.Actions;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A template version with its content: its items (from PackageRequestResponse), its form
    /// configurations and the steps, connections and canvas settings of its graph.
    /// </summary>
    [Serializable]
    public class TemplateVersionRequestResponse : TemplateRequestResponse
    {
        public Guid VersionId { get { return PackageId; } }

        public Guid TemplateId { get { return ContainerId; } }

        public bool IsDraft { get; set; }

        public bool AllowStartAsGuest { get; set; }

        public FormConfigurationMessage FlowFormConfig { get; set; }

        public FormConfigurationMessage FlowEditFormConfig { get; set; }

        public List<TemplateStepMessage> Steps { get; set; } = new List<TemplateStepMessage>();

        public List<TemplateStepConnectionMessage> Connections { get; set; } = new List<TemplateStepConnectionMessage>();

        // XmlDocument is not serializable: a binary copy (remoting) carries the canvas settings as text.
        private string graphicConfigurationXml;

        /// <summary>The canvas settings of the graph (swim lines, grid, line style).</summary>
        public XmlDocument GraphicConfigurationXml
        {
            get
            {
                if (graphicConfigurationXml == null)
                    return null;
                var document = new XmlDocument();
                document.LoadXml(graphicConfigurationXml);
                return document;
            }
            set { graphicConfigurationXml = value?.OuterXml; }
        }

        /// <summary>
        /// The graph as the designer wrote it.
        /// </summary>
        [field: NonSerialized]
        public XmlDocument GraphicXml { get; set; }

        // A binary copy (remoting) carries the graph as its text.
        private string serializedGraphicXml;

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            serializedGraphicXml = GraphicXml?.OuterXml;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            GraphicXml = serializedGraphicXml == null ? null : Qframework.Common.SerializationUtility.ToDocument(serializedGraphicXml);
            serializedGraphicXml = null;
        }
    }
}
