/*
 * Exclusive gateway that holds only divergence settings, which satisfies
 * IDivergingGatewayConfiguration; the nested object stays null until assigned.
 */
using System;

namespace Fennorix.Bpmn.Configuration.Gateways
{
    [Serializable]
    public class ExclusiveGatewayConfiguration : GatewayConfiguration, IDivergingGatewayConfiguration
    {
        public GatewayDivergenceConfiguration DivergenceConfiguration { get; set; }
    }
}
