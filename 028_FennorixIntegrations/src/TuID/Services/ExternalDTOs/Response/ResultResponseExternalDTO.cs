using Newtonsoft.Json;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Response
{
    /// <summary>
    /// Status of the process. The literal "finished" is what the connector treats as signed.
    /// </summary>
    internal class ResultResponseExternalDTO
    {
        /// <summary>
        /// Gets or sets the process status.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
