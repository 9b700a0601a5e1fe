using System;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A parameter of an integration operation, bound to an integration component (Guid.Empty: unbound).
    /// </summary>
    public class TemplateIntegrationOperationParameterModel
    {
        public Guid DataSourceItemId { get; set; }
    }
}
