using System;
using System.Collections.Generic;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The parameter mappings of an integration call, edited against the current item.
    /// </summary>
    public class ParameterMappingsModel : PropertyModel
    {
        public Guid CurrentItemId { get; set; }
        public List<IntegrationParameterMappingModel> ParameterMappings { get; set; } = new List<IntegrationParameterMappingModel>();
    }
}
