using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// A template's stages, the calendar they follow and whether milestones show.
    /// </summary>
    public class TemplateStagesListPanel
    {
        public Guid ContainerId { get; set; }

        public List<TemplateStageModel> StagesList { get; set; }

        public Guid? CalendarId { get; set; }

        public bool ShowMilestone { get; set; }

        public bool IsReadOnly { get; set; }
    }
}
