/*
 * Holds the Twilio account sid, auth token and sender phone number.
 */
namespace Fennorix.Integrations.WhatsApp
{
    public class WhatsAppCredentials
    {
        public string AccountSid { get; set; }
        public string AuthToken { get; set; }
        public string FromPhoneNumber { get; set; }
    }
}
