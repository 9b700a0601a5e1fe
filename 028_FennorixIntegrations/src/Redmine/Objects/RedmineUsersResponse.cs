/*
 * Reply shape for a user search. Only id and mail are kept, and mail is compared with the address
 * that was searched for.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Integrations.Redmine.Objects
{
    public class RedmineUser
    {
        public int Id { get; set; }
        public string Mail { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class RedmineUsersResponse
    {
        public List<RedmineUser> Users { get; set; }
    }
}
