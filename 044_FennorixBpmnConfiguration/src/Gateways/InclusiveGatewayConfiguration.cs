/*
 * Inclusive gateway that holds both divergence and convergence settings, so it implements both
 * gateway interfaces; neither nested object is created by default.
 */
using System;

namespace Fennorix.Bpmn.Configuration.Gateways
{
    [Serializable]
    public class InclusiveGatewayConfiguration : GatewayConfiguration, IDivergingGatewayConfiguration,
        IConvergingGatewayConfiguration
    {
        public GatewayDivergenceConfiguration DivergenceConfiguration { get; set; }

        /// <summary>
        ///     Nested structure for convergence information.
        /// </summary>
        public GatewayConvergenceConfiguration ConvergenceConfiguration { get; set; }
    }
}
