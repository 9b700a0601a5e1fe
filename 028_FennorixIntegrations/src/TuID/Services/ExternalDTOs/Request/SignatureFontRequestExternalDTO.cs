/*
 * Font for the signature text as JSON: name, size, style, an r/g/b color, encoding and an embed
 * flag. Size and Embed are nullable so that, like the other members, they are left out of the JSON
 * when unset instead of sending 0 or false.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    internal class SignatureFontRequestExternalDTO
    {
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
        public int? Size { get; set; }

        [JsonProperty("style", NullValueHandling = NullValueHandling.Ignore)]
        public string Style { get; set; }

        [JsonProperty("color", NullValueHandling = NullValueHandling.Ignore)]
        public FontColorRequestExternalDTO Color { get; set; }

        [JsonProperty("encoding", NullValueHandling = NullValueHandling.Ignore)]
        public string Encoding { get; set; }

        [JsonProperty("embed", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Embed { get; set; }
    }
}
