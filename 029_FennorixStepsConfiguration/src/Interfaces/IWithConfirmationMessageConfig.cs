/*
 * Exposes a get-only confirmation message text meant for the user.
 */
namespace Fennorix.Steps.Configuration.Interfaces
{
    public interface IWithConfirmationMessageConfig
    {
        string ConfirmationMessageToUser { get; }
    }
}
