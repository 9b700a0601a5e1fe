/*
 * Reply shape for the priority list. Snake_case naming maps IssuePriorities to issue_priorities,
 * and each entry's id and name serve name lookups.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Integrations.Redmine.Objects
{
    public class RedminePriority
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class RedminePrioritiesResponse
    {
        public List<RedminePriority> IssuePriorities { get; set; }
    }
}
