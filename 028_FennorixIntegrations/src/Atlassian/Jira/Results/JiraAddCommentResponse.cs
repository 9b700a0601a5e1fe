/*
 * Holds the Id field of a response, bound to a camel-case JSON property named id.
 */
namespace Fennorix.Integrations.Atlassian.Jira.Results
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class JiraAddCommentResponse
    {
        public string Id { get; set; }
    }
}
