using System;
using System.Collections.Generic;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>An exported graph: its steps, its connections and its canvas settings as XML.</summary>
    [Serializable]
    public class GraphMessage
    {
        public List<TemplateStepMessage> Steps { get; set; } = new List<TemplateStepMessage>();
        public List<TemplateStepConnectionMessage> Connections { get; set; } = new List<TemplateStepConnectionMessage>();
        public string GraphicConfigurationXml { get; set; }
    }
}
