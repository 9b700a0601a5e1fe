using System;

namespace Fennorix.BPM.Mvc.Models.AIAssistant
{
    /// <summary>
    /// A previewed AI-generated template as the add panel posts it: the template as JSON and where
    /// it goes.
    /// </summary>
    public class NewAITemplateModel
    {
        public string TemplateModel { get; set; }

        public Guid ContainerId { get; set; }

        public bool CreateParentPackage { get; set; }
    }
}
