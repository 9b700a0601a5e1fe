using System;
using Fennorix.Common;


namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A template pattern a new template is made from.
    /// </summary>
    public class SimpleTemplatePatternModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsBpmn { get; set; }

        public TemplatePatternCategory? Category { get; set; }
    }
}
