using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// A step of the graph whose configuration panel the designer asks for: the stored step, its
    /// BPMN element type and the steps before and after it.
    /// </summary>
    public class StepConfigurationViewModel
    {
        public string StepType { get; set; }

        public string EventDefinitionType { get; set; }

        public Guid VersionId { get; set; }

        public bool IsReadOnly { get; set; }

        public TemplateStepModel TemplateStep { get; set; }

        public List<TemplateStepConnectionModel> IncomingConnections { get; set; } = new List<TemplateStepConnectionModel>();

        public List<TemplateStepConnectionModel> OutgoingConnections { get; set; } = new List<TemplateStepConnectionModel>();
    }
}
