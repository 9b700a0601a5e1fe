using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// A stage's form among the template's stages; its view shows the stage's panel.
    /// </summary>
    public class TemplateStageFormPanel : BPMPanel
    {
        public bool IsReadOnly { get; set; }

        public Guid ContainerId { get; set; }

        public List<TemplateStageModel> StagesList { get; set; }

        public TemplateStageModel Element { get; set; }

        public TemplateStagePanel StagePanel => new TemplateStagePanel(Element ?? new TemplateStageModel { ContainerId = ContainerId }, IsReadOnly);
    }
}
