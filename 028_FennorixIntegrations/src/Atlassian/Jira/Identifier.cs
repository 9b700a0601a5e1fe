/*
 * Holds a single id, serialized in camel case as an id property.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.Atlassian.Jira
{
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class Identifier
    {
        public string Id { get; set; }
    }
}
