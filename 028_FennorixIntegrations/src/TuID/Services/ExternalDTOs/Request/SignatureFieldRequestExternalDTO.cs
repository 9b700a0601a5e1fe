/*
 * Signature field settings as JSON: an optional name, a location on a page and an appearance
 * object, each omitted from the output when null.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    internal class SignatureFieldRequestExternalDTO
    {
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("location", NullValueHandling = NullValueHandling.Ignore)]
        public LocationRequestExternalDTO Location { get; set; }

    [JsonProperty("appearance", NullValueHandling = NullValueHandling.Ignore)]
    public AppearanceRequestExternalDto Appearance { get; set; }
    }
}
