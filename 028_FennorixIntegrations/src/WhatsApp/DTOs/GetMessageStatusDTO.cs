/*
 * Input for a status lookup: the Sids to query, as strings.
 */
using System.Collections.Generic;

namespace Fennorix.Integrations.WhatsApp.DTOs
{
    public class GetMessageStatusDTO
    {
        public IEnumerable<string> Sids { get; set; }
    }
}
