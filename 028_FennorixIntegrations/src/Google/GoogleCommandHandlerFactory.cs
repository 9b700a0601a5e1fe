/*
 * Maps a command type and a response type to the handler that serves that pair, creating a new
 * handler on each call.
 */
namespace Fennorix.Integrations.Google
{
    using global::Fennorix.Integrations.Google.Calendar;
    using global::Fennorix.Integrations.Google.Calendar.Events;
    using global::Fennorix.Integrations.Properties;
    using global::Qframework.Common.Exceptions;

    public static class GoogleCommandHandlerFactory
    {
        /// <summary>
        /// Both type arguments must match exactly. For example, CreateEventCommand with
        /// UpdateEventResponse matches no branch and throws.
        /// </summary>
        public static IGoogleCommandHandler<TRequest, TResponse> CreateHandler<TRequest, TResponse>()
        {
            if (typeof(TRequest) == typeof(CreateEventCommand) &&
                 typeof(TResponse) == typeof(CreateEventResponse))
            {
                // The cast succeeds because the matched types are exactly those the handler
                // implements.
                return (IGoogleCommandHandler<TRequest, TResponse>)new CreateEventHandler();
            }
            if (typeof(TRequest) == typeof(UpdateEventCommand) &&
                 typeof(TResponse) == typeof(UpdateEventResponse))
            {
                return (IGoogleCommandHandler<TRequest, TResponse>)new UpdateEventHandler();
            }
            if (typeof(TRequest) == typeof(DeleteEventCommand) &&
                 typeof(TResponse) == typeof(DeleteEventResponse))
            {
                return (IGoogleCommandHandler<TRequest, TResponse>)new DeleteEventHandler();
            }
            // Any unsupported pair of types ends here.
            throw new TechnicalException(Resources.InvalidOperation);
        }
    }
}
