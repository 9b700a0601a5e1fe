using Newtonsoft.Json;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Response
{
    /// <summary>
    /// Identity service used by the provider for the pending task.
    /// </summary>
    internal class SignIdentityResponseExternalDTO
    {
        /// <summary>
        /// Gets or sets identification of the identity service of the Signature Service provider selected for the completion of the pending task.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets URL of the identity service of the Signature Service provider selected for the completion of the pending task.
        /// </summary>
        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
