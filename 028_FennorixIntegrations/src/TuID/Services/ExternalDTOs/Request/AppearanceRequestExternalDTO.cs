/*
 * Describes how a requested signature should look: optional background and foreground images plus
 * signature details. Newtonsoft.Json leaves any null property out of the JSON instead of writing
 * null.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    internal class AppearanceRequestExternalDto
    {
        [JsonProperty("background_image", NullValueHandling = NullValueHandling.Ignore)]
        public SignatureImageRequestExternalDTO BackgroundImage { get; set; }

        [JsonProperty("foreground_image", NullValueHandling = NullValueHandling.Ignore)]
        public SignatureImageRequestExternalDTO ForegroundImage { get; set; }

        [JsonProperty("signature_details", NullValueHandling = NullValueHandling.Ignore)]
        public SignatureDetailsRequestExternalDTO SignatureDetails { get; set; }
    }
}
