/*
 * Signature image reference as JSON, with file and binary string members, each omitted from the
 * output when null.
 */
namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    using Newtonsoft.Json;

    internal class SignatureImageRequestExternalDTO
    {


        [JsonProperty("file", NullValueHandling = NullValueHandling.Ignore)]
        public string File { get; set; }


        [JsonProperty("binary", NullValueHandling = NullValueHandling.Ignore)]
        public string Binary { get; set; }
    }


}
