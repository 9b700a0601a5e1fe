/*
 * One outgoing plain-text message: a single To address and its Body.
 */
namespace Fennorix.Integrations.WhatsApp.Requests
{
    public class SendMessageRequest
    {
        public string To { get; set; }

        public string Body { get; set; }
    }
}
