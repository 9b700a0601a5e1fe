namespace Fennorix.Bpmn.Configuration.Gateways
{
    /// <summary>
    /// Lets callers read join settings without knowing the concrete gateway type.
    /// </summary>
    public interface IConvergingGatewayConfiguration
    {
        /// <summary>
        ///     Nested structure for convergence information.
        /// </summary>
        GatewayConvergenceConfiguration ConvergenceConfiguration { get; }
    }
}
