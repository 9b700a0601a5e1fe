/*
 * JSON body for creating a signing process, serialized under the snake_case names process_type,
 * signer and finish_callback_url.
 */
namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    using Newtonsoft.Json;

    internal class CreateSignProcessRequestExternalDTO
    {

        [JsonProperty("process_type")]
        public string ProcessType { get; set; }

        [JsonProperty("signer")]
        public SignerRequestExternalDTO Signer { get; set; }

        [JsonProperty("finish_callback_url")]
        public string FinishCallbackUrl { get; set; }

    }
}
