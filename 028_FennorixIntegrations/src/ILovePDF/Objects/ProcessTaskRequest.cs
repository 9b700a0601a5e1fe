/*
 * Maps to a JSON object with the keys task, tool and files through Newtonsoft.Json, where files is
 * an array of ProcessedFileData entries.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.ILovePDF.Objects
{
    [JsonObject]
    public class ProcessTaskRequest
    {
        [JsonProperty("task")]
        public string Task { get; set; }
        [JsonProperty("tool")]
        public string Tool { get; set; }
        [JsonProperty("files")]
        public ProcessedFileData[] Files { get; set; }
    }
}
