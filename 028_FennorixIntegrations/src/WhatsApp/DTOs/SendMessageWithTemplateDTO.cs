/*
 * Input for a template send: Recipients, a ContentTemplateId, and string-keyed ContentVariables
 * whose values may be any object.
 */
using System.Collections.Generic;

namespace Fennorix.Integrations.WhatsApp.DTOs
{
    public class SendMessageWithTemplateDTO
    {
        public IEnumerable<string> Recipients { get; set; }

        public string ContentTemplateId { get; set; }

        public Dictionary<string, object> ContentVariables { get; set; }
    }
}
