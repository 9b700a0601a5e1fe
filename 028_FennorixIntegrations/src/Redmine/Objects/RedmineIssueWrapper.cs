using Newtonsoft.Json;

namespace Fennorix.Integrations.Redmine.Objects
{
    /// <summary>
    /// Puts the issue fields under the "issue" root object that the tracker's API expects.
    /// </summary>
    public class RedmineIssueWrapper<T>
    {
        [JsonProperty("issue")]
        public T Issue { get; set; }

        public RedmineIssueWrapper(T issue)
        {
            Issue = issue;
        }
    }
}
