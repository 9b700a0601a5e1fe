/*
 * Holds the error code and error_description text that the service returns in a JSON error body.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Response
{
    public class ErrorResponseExternalDTO
    {
        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }
    }
}
