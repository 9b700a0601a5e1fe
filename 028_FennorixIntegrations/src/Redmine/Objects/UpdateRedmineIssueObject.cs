/*
 * Carries a partial issue update. The constructor takes names, and the connector resolves only the
 * non-empty ones to ids. ItemNullValueHandling drops every null member from the JSON, so fields
 * left unset are not sent at all.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Integrations.Redmine.Objects
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy), ItemNullValueHandling = NullValueHandling.Ignore)]
    public class UpdateRedmineIssueObject
    {
        public int? StatusId { get; set; }

        [JsonIgnore]
        public string StatusName { get; set; }

        public int? PriorityId { get; set; }

        [JsonIgnore]
        public string PriorityName { get; set; }

        public int? AssignedToId { get; set; }

        [JsonIgnore]
        public string AssignedToName { get; set; }

        /// <summary>
        /// A null done ratio is omitted from the body rather than sent as null.
        /// </summary>
        public int? DoneRatio { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// The ids start null, so a name left empty means that field is absent from the request.
        /// </summary>
        public UpdateRedmineIssueObject(string statusName, string priorityName, string assignedToName, int? doneRatio, string notes)
        {
            StatusName = statusName;
            PriorityName = priorityName;
            AssignedToName = assignedToName;
            DoneRatio = doneRatio;
            Notes = notes;
        }
    }
}
