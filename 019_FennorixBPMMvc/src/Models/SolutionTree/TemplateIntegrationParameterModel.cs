using System;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A parameter of a template's integration, by name.
    /// </summary>
    public class TemplateIntegrationParameterModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
