/*
 * Signer parameters as JSON: type and default_digest_algorithm follow the serializer's default
 * null handling, while contact_info, reason, location and signature_field are left out of the JSON
 * when null, so optional details are omitted by leaving them unset.
 */
namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    using Newtonsoft.Json;

    internal class ParametersRequestExternalDTO
    {

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("default_digest_algorithm")]
        public string DefaultDigestAlgorithm { get; set; }

        [JsonProperty("contact_info", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactInfo { get; set; }

        [JsonProperty("reason", NullValueHandling = NullValueHandling.Ignore)]
        public string Reason { get; set; }

        [JsonProperty("location", NullValueHandling = NullValueHandling.Ignore)]
        public string Location { get; set; }

        [JsonProperty("signature_field", NullValueHandling = NullValueHandling.Ignore)]
        public SignatureFieldRequestExternalDTO SignatureField { get; set; }

    }
}
