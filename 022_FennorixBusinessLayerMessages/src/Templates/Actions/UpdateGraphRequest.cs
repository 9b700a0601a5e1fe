/*
 * Carries a template graph as raw XML text, a parsed XML document of graphic configuration, and
 * lists of steps and the connections between them, both lists starting empty.
 */
using System.Collections.Generic;
using System.Xml;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class UpdateGraphRequest
    {
        public string GraphXml { get; set; }
        public XmlDocument GraphicConfigurationXml { get; set; }
        public List<TemplateStepMessage> Steps { get; set; } = new List<TemplateStepMessage>();
        public List<TemplateStepConnectionMessage> Connections { get; set; } = new List<TemplateStepConnectionMessage>();
    }
}
