/*
 * Parallel gateway that holds only convergence settings; the nested object is not created by
 * default and stays null until assigned.
 */
using System;

namespace Fennorix.Bpmn.Configuration.Gateways
{
    [Serializable]
    public class ParallelGatewayConfiguration : GatewayConfiguration, IConvergingGatewayConfiguration
    {
        /// <summary>
        ///     Nested structure for convergence information.
        /// </summary>
        public GatewayConvergenceConfiguration ConvergenceConfiguration { get; set; }
    }
}
