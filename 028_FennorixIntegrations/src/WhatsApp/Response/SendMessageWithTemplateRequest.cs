/*
 * One template send to a single To address. ContentVariables starts as an empty dictionary, so it
 * is non-null unless a caller replaces it.
 */
using System.Collections.Generic;

namespace Fennorix.Integrations.WhatsApp.Response
{
    public class SendMessageWithTemplateRequest
    {
        public string To { get; set; }

        public string ContentTemplateId { get; set; }

        public Dictionary<string, object> ContentVariables { get; set; } = new Dictionary<string, object>();
    }
}
