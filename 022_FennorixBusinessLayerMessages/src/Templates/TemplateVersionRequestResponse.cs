using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using Fennorix.BusinessLayer.Messages.Templates.Actions;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A template version with its content: its items (from PackageRequestResponse), its form
    /// configurations and the steps and connections of its graph.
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

        /// <summary>
        /// The drawing of the graph.
        /// </summary>
        [field: NonSerialized]
        public XmlDocument GraphicConfigurationXml { get; set; }

        /// <summary>
        /// The graph as the designer wrote it.
        /// </summary>
        [field: NonSerialized]
        public XmlDocument GraphicXml { get; set; }

        // XmlDocument is not serializable: a binary copy (remoting) carries the two documents as
        // their text.
        private string[] serializedXml;

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            serializedXml = new[] { GraphicConfigurationXml?.OuterXml, GraphicXml?.OuterXml };
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            GraphicConfigurationXml = serializedXml?[0] == null ? null : TemplateStepMessage.ToDocument(serializedXml[0]);
            GraphicXml = serializedXml?[1] == null ? null : TemplateStepMessage.ToDocument(serializedXml[1]);
            serializedXml = null;
        }
    }
}
