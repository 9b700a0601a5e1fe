using System;
using System.Collections.Generic;

namespace Fennorix.Bpmn.Configuration.Gateways
{
    /// <summary>
    /// Split settings shared by exclusive and inclusive gateways.
    /// </summary>
    [Serializable]
    public class GatewayDivergenceConfiguration
    {
        /// <summary>
        /// An empty string rather than null means no default connector, and the condition list
        /// starts empty rather than null.
        /// </summary>
        public GatewayDivergenceConfiguration()
        {
            DefaultConnector = string.Empty;
            EvaluationConditions = new List<GatewayConditionConfiguration>();
        }

        /// <summary>
        ///     The list of optional conditions to follow.
        /// </summary>
        public List<GatewayConditionConfiguration> EvaluationConditions { get; set; }

        /// <summary>
        ///     The default connector to follow if no condition is evaluated as true.
        /// </summary>
        public string DefaultConnector { get; set; }
    }
}
