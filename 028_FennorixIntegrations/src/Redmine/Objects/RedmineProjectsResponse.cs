/*
 * Reply shape for the project list, where each project also carries its own trackers. Snake_case
 * naming is set only on the outer response.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Integrations.Redmine.Objects
{
    public class RedmineProject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Filled only when the request asks for include=trackers, as GetProjects does; tracker
        /// lookups search this list.
        /// </summary>
        public List<RedmineTracker> Trackers { get; set; }
    }

    public class RedmineTracker
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class RedmineProjectsResponse
    {
        public List<RedmineProject> Projects { get; set; }
    }
}
