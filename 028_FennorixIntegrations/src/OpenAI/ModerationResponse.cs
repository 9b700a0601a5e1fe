/*
 * Deserialization target for OpenAI moderation replies, where snake-case naming maps JSON keys
 * such as category_scores onto these properties. Collections start empty, so a field missing from
 * the JSON leaves an empty collection rather than null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace Fennorix.Integrations.OpenAI
{    
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ModerationResponse
    {
        public string Id { get; set; }

        public string Model { get; set; }

        public List<ModerationResult> Results { get; set; } = new List<ModerationResult>();
    }

    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ModerationResult
    {
        public bool Flagged { get; set; }
        
        public Dictionary<string, bool> Categories { get; set; } = new Dictionary<string, bool>();

        public Dictionary<string, float> CategoryScores { get; set; } = new Dictionary<string, float>();
    }
}
