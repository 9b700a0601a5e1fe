/*
 * Runs a command of type TRequest and returns a TResponse result.
 */
namespace Fennorix.Integrations.Google
{
    public interface IGoogleIntegration<TRequest, TResponse>
    {
        TResponse Execute(TRequest command);
    }
}
