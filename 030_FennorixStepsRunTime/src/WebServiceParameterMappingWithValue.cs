using Fennorix.BusinessLayer.Flows;
using Fennorix.Steps.Configuration;

namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// Pairs a configured mapping with its value resolved for one flow instance.
    /// </summary>
    public class WebServiceParameterMappingWithValue : WebServiceParameterMapping
    {
        /// <summary>
        /// The parameter value after evaluating any tags withthe current flow instance data
        /// </summary>
        public FlowData ParameterValue { get; set; }
    }
}
