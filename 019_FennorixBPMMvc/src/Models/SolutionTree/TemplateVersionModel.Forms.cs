using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The forms a version shows to start and to edit its flows, and the flow events it handles.
    /// </summary>
    public partial class TemplateVersionModel
    {
        public Guid TemplateId { get; set; }

        public TemplateFormConfigModel FlowFormConfig { get; set; }

        public TemplateFormConfigModel FlowEditFormConfig { get; set; }

        public List<TemplateHandledEventModel> HandledEvents { get; set; } = new List<TemplateHandledEventModel>();
    }
}
