/*
 * Generic entry point: each Execute call gets a new handler for the two type arguments from the
 * factory and runs the command through it synchronously. Unsupported pairs throw from the factory
 * before any handling starts.
 */
namespace Fennorix.Integrations.Google
{
    public class GoogleIntegration<TRequest, TResponse> : IGoogleIntegration<TRequest, TResponse>
    {
        public GoogleIntegration()
        {
        }

        public TResponse Execute(TRequest command)
        {
            IGoogleCommandHandler<TRequest, TResponse> commandHandler = 
                GoogleCommandHandlerFactory.CreateHandler<TRequest, TResponse>();

            TResponse response = commandHandler.Handle(command);

            return response;
        }
    }
}
