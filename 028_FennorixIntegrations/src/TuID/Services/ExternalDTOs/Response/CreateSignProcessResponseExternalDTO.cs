/*
 * Holds the JSON reply to creating a sign process: its type, id, self link, pending-task container
 * and document list. TuIDMapper turns it into the internal CreateSignProcessResponseDTO.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Response
{
    internal class CreateSignProcessResponseExternalDTO
    {
        [JsonProperty("process_type")]
        public string ProcessType { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("self")]
        public string Self { get; set; }

        [JsonProperty("tasks")]
        public TaskResponseExternalDTO Tasks { get; set; }

        [JsonProperty("documents")]
        public List<DocumentResponseExternalDTO> Documents { get; set; }
    }
}
