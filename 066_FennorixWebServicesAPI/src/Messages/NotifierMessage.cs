/*
 * Adds a flag for external notifications to the simple notifier settings.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
    public class NotifierMessage : SimpleNotifierMessage
    {
        public bool UseForExternalNotifications { get; set; }
    }
}
