/*
 * Holds one MessageSid, the key for looking up one message's status.
 */
namespace Fennorix.Integrations.WhatsApp.Requests
{
    public class GetMessageStatusRequest
    {
        public string MessageSid { get; set; }
    }
}
