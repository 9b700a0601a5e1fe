/*
 * Gives read-only access to a gateway's divergence settings; the exclusive and inclusive gateway
 * classes implement it.
 */
namespace Fennorix.Bpmn.Configuration.Gateways
{
    public interface IDivergingGatewayConfiguration
    {
        GatewayDivergenceConfiguration DivergenceConfiguration { get; }
    }
}
