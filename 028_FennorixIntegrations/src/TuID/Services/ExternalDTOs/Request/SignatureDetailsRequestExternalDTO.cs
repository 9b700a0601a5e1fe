/*
 * Describes the visible signature text in JSON: an optional font and an optional list of detail
 * entries, each left out when null. Each DetailRequestExternalDTO carries a type plus title,
 * timezone, format and value; type has no null-skipping attribute, while the other four disappear
 * from the JSON when unset.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    internal class SignatureDetailsRequestExternalDTO
    {
        [JsonProperty("font", NullValueHandling = NullValueHandling.Ignore)]
        public SignatureFontRequestExternalDTO Font { get; set; }

        [JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
        public List<DetailRequestExternalDTO> Details { get; set; }
    }

    internal class DetailRequestExternalDTO
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }

        [JsonProperty("timezone", NullValueHandling = NullValueHandling.Ignore)]
        public string Timezone { get; set; }

        [JsonProperty("format", NullValueHandling = NullValueHandling.Ignore)]
        public string Format { get; set; }

        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public string Value { get; set; }
    }
}
