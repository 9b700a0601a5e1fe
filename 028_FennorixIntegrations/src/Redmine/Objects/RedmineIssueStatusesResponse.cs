/*
 * Reply shape for the issue-status list. Snake_case naming maps IssueStatuses to issue_statuses,
 * and each entry's id and name serve name lookups.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Integrations.Redmine.Objects
{
    public class RedmineIssueStatus
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class RedmineIssueStatusesResponse
    {
        public List<RedmineIssueStatus> IssueStatuses { get; set; }
    }
}
