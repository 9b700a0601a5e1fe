using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.Integrations.WhatsApp.Requests;
using Fennorix.Integrations.WhatsApp.Response;

namespace Fennorix.Integrations.WhatsApp
{
    /// <summary>
    /// The messaging calls that WhatsAppIntegration makes; WhatsAppClient sends them through Twilio.
    /// </summary>
    public interface IWhatsAppClient
    {
        Task<SendMessageResponse> SendMessageAsync(IEnumerable<SendMessageRequest> messages);

        Task<SendMessageResponse> SendMessageWithTemplateAsync(IEnumerable<SendMessageWithTemplateRequest> messages);

        Task<GetMessageStatusResponse> GetMessageStatusAsync(IEnumerable<GetMessageStatusRequest> requests);
    }
}
