/*
 * Expands each DTO into one request per recipient or message sid, copying the shared body,
 * template id or variables onto every request. The sequences are lazy, so requests are created
 * anew each time a caller enumerates them.
 */
using Fennorix.Integrations.WhatsApp.DTOs;
using Fennorix.Integrations.WhatsApp.Requests;
using Fennorix.Integrations.WhatsApp.Response;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.Integrations.WhatsApp
{
    public static class DtoToRequestMapper
    {
        public static IEnumerable<SendMessageRequest> ToMultipleRequest(this SendMessageDTO sendDto)
        {
            return sendDto.Recipients.Select(to => new SendMessageRequest { To = to, Body = sendDto.Body });
        }

        public static IEnumerable<GetMessageStatusRequest> ToMultipleRequest (this GetMessageStatusDTO dto)
        {
            return dto.Sids.Select(messageId => new GetMessageStatusRequest { MessageSid = messageId});
        }

        public static IEnumerable<SendMessageWithTemplateRequest> ToMultipleRequest(this SendMessageWithTemplateDTO dto)
        {
            // A null ContentVariables is replaced by whatever a newly constructed request holds by
            // default.
            return dto.Recipients.Select(recipient => new SendMessageWithTemplateRequest
            {
                To = recipient,
                ContentTemplateId = dto.ContentTemplateId,
                ContentVariables = dto.ContentVariables ?? new SendMessageWithTemplateRequest().ContentVariables
            });
        }
    }

}
