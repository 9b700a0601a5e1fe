using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public partial class TemplateIntegrationOperationModel
    {
        /// <summary>
        /// Both parameter lists start empty, never null unless they are replaced.
        /// </summary>
        public List<TemplateIntegrationOperationParameterModel> InParameters { get; set; } = new List<TemplateIntegrationOperationParameterModel>();

        public List<TemplateIntegrationOperationParameterModel> OutParameters { get; set; } = new List<TemplateIntegrationOperationParameterModel>();
    }
}
