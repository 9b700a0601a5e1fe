using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.BuiltInContent
{
    /// <summary>
    /// A service task's integration with its parameters and the mappings that give them values.
    /// </summary>
    public class IntegrationParameterMappingsModel
    {
        public Guid IntegrationId { get; set; }

        public bool IsBuiltIn { get; set; }

        public List<BuiltInIntegrationParameterModel> Parameters { get; set; } = new List<BuiltInIntegrationParameterModel>();

        public List<MappingModel> Mappings { get; set; } = new List<MappingModel>();
    }
}
