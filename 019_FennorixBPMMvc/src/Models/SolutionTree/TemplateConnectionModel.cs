using System;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A connection of the template graph, from one step to the next.
    /// </summary>
    public class TemplateConnectionModel
    {
        public Guid Id { get; set; }
        public Guid SourceStepId { get; set; }
        public Guid TargetStepId { get; set; }
        public string Name { get; set; }
    }
}
