using System;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The package a template item stands in, and the template that holds it.
    /// </summary>
    public class TemplateItemPackageModel
    {
        public Guid Id { get; set; }
        public Guid Template { get; set; }
    }
}
