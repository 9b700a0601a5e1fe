using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// What a step shows of the template's data: the data ids and the read-only ones among them.
    /// </summary>
    public partial class TemplateInteractionScopeModel
    {
        public List<Guid> VisibleData { get; set; } = new List<Guid>();
        public List<Guid> ReadOnlyData { get; set; } = new List<Guid>();
        public List<Guid> RequiredData { get; set; } = new List<Guid>();
    }
}
