using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Response
{
    /// <summary>
    /// Process details from the service. Result.Status is what decides whether a process counts as
    /// signed.
    /// </summary>
    internal class GetSignProcessResponseExternalDTO
    {
        /// <summary>
        /// Gets or sets the type of the signature process.
        /// </summary>
        [JsonProperty("process_type")]
        public string ProcessType { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier of the signature process.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the URL of the signature process.
        /// </summary>
        [JsonProperty("self")]
        public string Self { get; set; }

        /// <summary>
        /// Gets or sets the process results.
        /// </summary>
        [JsonProperty("result")]
        public ResultResponseExternalDTO Result { get; set; }

        /// <summary>
        /// Gets or sets the process tasks.
        /// </summary>
        [JsonProperty("tasks")]
        public TaskResponseExternalDTO Tasks { get; set; }

        /// <summary>
        /// Gets or sets the process documents.
        /// </summary>
        [JsonProperty("documents")]
        public List<DocumentResponseExternalDTO> Documents { get; set; }

        /// <summary>
        /// Gets or sets the signing information.
        /// </summary>
        [JsonProperty("signing_information")]
        public SigningInformationResponseExternalDTO SigningInformation { get; set; }        
    }
}
