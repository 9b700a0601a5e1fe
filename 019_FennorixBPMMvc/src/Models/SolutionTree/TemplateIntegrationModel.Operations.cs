using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The integration's parameters and the versions of its operation, one of them in production.
    /// </summary>
    public partial class TemplateIntegrationModel
    {
        public List<TemplateIntegrationParameterModel> Parameters { get; set; } = new List<TemplateIntegrationParameterModel>();

        public bool ExecuteInTransaction { get; set; }

        public bool HasProductionVersion { get; set; }

        public string ProductionOperationName { get; set; }

        public List<TemplateIntegrationOperationModel> OperationVersions { get; set; } = new List<TemplateIntegrationOperationModel>();
    }
}
