using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// The home tab: the template patterns to start from and whether the AI assistant is offered.
    /// </summary>
    public class HomeTabViewModel
    {
        public List<TemplatePatternModel> TemplatePatternModels { get; set; }

        public bool AIAssistantEnabled { get; set; }
    }
}
