/*
 * Holds the id and name of Trello boards, lists and labels, bound from camelCase JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Integrations.Trello
{
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class TrelloObject
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
