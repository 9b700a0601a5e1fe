using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Response
{
    /// <summary>
    /// Holds the pending task list, which may be null or empty.
    /// </summary>
    internal class TaskResponseExternalDTO
    {
        /// <summary>
        /// Gets or sets the pending tasks.
        /// </summary>
        [JsonProperty("pending")]
        public List<PendingTaskResponseExternalDTO> Pending { get; set; }
    }
}
