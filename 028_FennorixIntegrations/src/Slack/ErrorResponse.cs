/*
 * Reads the "ok" flag and optional "error" text from a Slack API reply; ListChannels checks Ok
 * before parsing the channel list.
 */
using Newtonsoft.Json;
namespace Fennorix.Integrations.Slack { 
    /// <summary>
    /// Represents an error response.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class ErrorResponse
    { 
    
        [JsonProperty("ok")]
        public bool Ok { get; set; }
        [JsonProperty("error")]
        public string? Error { get; set; }
    }

}
