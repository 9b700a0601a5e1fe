/*
 * Request body for the OpenAI moderation endpoint; snake-case naming serializes Input as "input".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Integrations.OpenAI
{    
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ModerationRequest
    {
        public string Input { get; set; }

        public ModerationRequest(string input)
        {
            Input = input;
        }
    }
}
