namespace Fennorix.Integrations.Google
{
    /// <summary>
    /// Represents a handler for a Google command.
    /// </summary>
    /// <typeparam name="TRequest">The type of the request command.</typeparam>
    /// <typeparam name="Tresponse">The type of the response.</typeparam>
    public interface IGoogleCommandHandler<TRequest, Tresponse>
    {
        /// <summary>
        /// Handles the specified command.
        /// </summary>
        /// <param name="command">The command to handle.</param>
        /// <returns>The response of the command execution.</returns>
        Tresponse Handle(TRequest command);
    }
}
