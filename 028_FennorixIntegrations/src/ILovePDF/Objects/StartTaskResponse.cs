/*
 * Maps the task and server keys of a JSON object to the Task and Server strings.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.ILovePDF.Objects
{
    [JsonObject]
    public class StartTaskResponse
    {
        [JsonProperty("task")]
        public string Task { get; set; }

        [JsonProperty("server")]
        public string Server { get; set; }
    }
}
