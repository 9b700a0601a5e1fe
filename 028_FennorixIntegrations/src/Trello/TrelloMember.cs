/*
 * Holds a board member's id and username, bound to the camelCase JSON fields id and userName.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Integrations.Trello
{
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class TrelloMember
    {
        public string Id { get; set; }
        public string UserName { get; set; }
    }
}
