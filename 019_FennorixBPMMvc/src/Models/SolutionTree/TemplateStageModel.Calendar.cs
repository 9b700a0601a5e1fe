using System;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The calendar the template's stages follow, and whether the stage list shows milestones.
    /// </summary>
    public partial class TemplateStageModel
    {
        public Guid CalendarId { get; set; }

        public bool ShowMilestone { get; set; }
    }
}
