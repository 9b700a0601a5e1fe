/*
 * Holds one document entry from a sign-process reply: its id, url and content, as JSON strings.
 */
using Newtonsoft.Json;
namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Response
{
    internal class DocumentResponseExternalDTO
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }
    }
}
