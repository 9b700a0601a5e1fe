/*
 * Carries the fields for a new Redmine issue. The constructor takes readable names,
 * RedmineConnector later writes the matching numeric ids, and only the ids, subject and
 * description go into the snake_case JSON. AssignedToId is left out of the JSON while it is null,
 * so an issue with no assignee sends no assigned_to_id key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Integrations.Redmine.Objects
{
    /// <summary>
    /// SnakeCaseNamingStrategy turns ProjectId into project_id, and the same for every serialized
    /// member.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class CreateRedmineIssueObject
    {
        public int ProjectId { get; set; }

        [JsonIgnore]
        public string ProjectName { get; set; }

        public int TrackerId { get; set; }

        [JsonIgnore]
        public string TrackerName { get; set; }

        public string Subject { get; set; }

        public int StatusId { get; set; }

        [JsonIgnore]
        public string StatusName { get; set; }

        public int PriorityId { get; set; }

        [JsonIgnore]
        public string PriorityName { get; set; }

        public string Description { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? AssignedToId { get; set; }

        [JsonIgnore]
        public string AssignedToName { get; set; }

        /// <summary>
        /// Only names and text are set here, so every id stays 0 (AssignedToId stays null) until it
        /// is resolved. Serialized before that, the body would carry project_id 0.
        /// </summary>
        public CreateRedmineIssueObject(string projectName, string trackerName, string subject, string statusName, string priorityName, string description, string assignedToName)
        {
            ProjectName = projectName;
            TrackerName = trackerName;
            Subject = subject;
            StatusName = statusName;
            PriorityName = priorityName;
            Description = description;
            AssignedToName = assignedToName;
        }
    }
}
