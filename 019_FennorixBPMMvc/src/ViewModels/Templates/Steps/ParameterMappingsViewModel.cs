using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.ViewModels.Templates.Steps
{
    /// <summary>
    /// The parameters of an integration with the mappings that give them their values.
    /// </summary>
    public class ParameterMappingsViewModel
    {
        public ParameterMappingsViewModel(List<IntegrationParameterPropertyModel> parameters)
        {
            Parameters = parameters;
        }

        public List<IntegrationParameterPropertyModel> Parameters { get; set; }

        public string DocumentationLink { get; set; }
    }
}
