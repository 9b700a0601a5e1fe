/*
 * Input for a plain-text send: one Body for all listed Recipients.
 */
using System.Collections.Generic;

namespace Fennorix.Integrations.WhatsApp.DTOs
{
    public class SendMessageDTO
    {
        public IEnumerable<string> Recipients { get; set; }

        public string Body { get; set; }
    }
}
