using Newtonsoft.Json;
using System;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Response
{
    /// <summary>
    /// One pending task. Only the first one is exposed after create.
    /// </summary>
    internal class PendingTaskResponseExternalDTO
    {
        /// <summary>
        /// Gets or sets the type of the process.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets identification of the process.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets URL of the process.
        /// </summary>
        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
