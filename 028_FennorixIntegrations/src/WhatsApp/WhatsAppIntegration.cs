/*
 * Offers blocking and async entry points for sending WhatsApp messages and fetching their status.
 * Each public method runs its async counterpart on the thread pool through RunAndHandleException
 * and blocks on Result. Each async method validates the DTO, converts it with ToMultipleRequest
 * and forwards it to the shared IWhatsAppClient.
 */
using Fennorix.Integrations.Common;
using Fennorix.Integrations.WhatsApp.DTOs;
using System;
using System.Threading.Tasks;
using Fennorix.Integrations.WhatsApp.Response;
using Fennorix.Integrations.WhatsApp.Requests;

namespace Fennorix.Integrations.WhatsApp
{
    public class WhatsAppIntegration : IntegrationBase
    {
        private readonly IWhatsAppClient _whatsAppClient;

        public WhatsAppIntegration(IWhatsAppClient whatsAppClient)
        {
            _whatsAppClient = whatsAppClient;
        }

        /// <summary>
        /// Builds a concrete WhatsAppClient from credentials. The other constructor accepts any
        /// IWhatsAppClient.
        /// </summary>
        public WhatsAppIntegration(WhatsAppCredentials credentials)
        {
            _whatsAppClient = new WhatsAppClient(credentials);
        }

        public SendMessageResponse SendWhatsAppMessage(SendMessageDTO sendDto)
        {
            // Task.Run moves the async work off the caller's synchronization context, so blocking
            // on Result does not deadlock on that context. Failures arrive wrapped in an
            // AggregateException.
            return Task.Run(() => RunAndHandleException(() => SendWhatsAppMessageAsync(sendDto))).Result;
        }

        public SendMessageResponse SendWhatsAppMessageWithTemplate(SendMessageWithTemplateDTO sendDto)
        {
            // The DTO's type selects the template overload of SendWhatsAppMessageAsync.
            return Task.Run(() => RunAndHandleException(() => SendWhatsAppMessageAsync(sendDto))).Result;
        }

        public GetMessageStatusResponse GetMessageStatus(GetMessageStatusDTO fetchDto)
        {
            return Task.Run(() => RunAndHandleException(() => GetMessageStatusAsync(fetchDto))).Result;
        }

        internal async Task<SendMessageResponse> SendWhatsAppMessageAsync(SendMessageDTO sendDto)
        {
            // Validation comes before the client call, so no request is made if it throws.
            WhatsAppValidator.ThrowIfInvalid(sendDto);
            return await _whatsAppClient.SendMessageAsync(sendDto.ToMultipleRequest());
        }

        internal async Task<SendMessageResponse> SendWhatsAppMessageAsync(SendMessageWithTemplateDTO sendDto)
        {
            WhatsAppValidator.ThrowIfInvalid(sendDto);
            return await _whatsAppClient.SendMessageWithTemplateAsync(sendDto.ToMultipleRequest());
        }

        internal async Task<GetMessageStatusResponse> GetMessageStatusAsync(GetMessageStatusDTO fetchDto)
        {
            WhatsAppValidator.ThrowIfInvalid(fetchDto);
            return await _whatsAppClient.GetMessageStatusAsync(fetchDto.ToMultipleRequest());
        }

        protected override Exception HandleException(Exception ex)
        {
            // Rewraps the error as a plain Exception with the same message and keeps the original
            // as InnerException.
            return new Exception(ex.Message, ex);
        }
    }
}
