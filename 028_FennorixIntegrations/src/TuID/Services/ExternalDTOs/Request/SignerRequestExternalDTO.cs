/*
 * Signer in the create-process JSON: the signature_policy_id to apply and the parameters object
 * controlling the signature.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    internal class SignerRequestExternalDTO
    {
        [JsonProperty("signature_policy_id")]
        public string SignaturePolicyId { get; set; }

        [JsonProperty("parameters")]
        public ParametersRequestExternalDTO Parameters { get; set; }
    }
}
