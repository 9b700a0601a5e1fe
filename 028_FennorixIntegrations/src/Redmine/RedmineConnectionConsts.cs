namespace Fennorix.Integrations.Redmine
{
    /// <summary>
    /// Paths are relative to the Redmine base URL. Placeholders such as {0} are filled with
    /// string.Format.
    /// </summary>
    public static class RedmineConnectionConsts
    {
        /// <summary>
        /// Redmine header name
        /// </summary>
        public const string ApiKeyHeaderName = "X-Redmine-API-Key";

        /// <summary>
        /// Single Issue Path
        /// </summary>
        public const string SingleIssuePath = "issues/{0}.json";

        /// <summary>
        /// All Issues Path
        /// </summary>
        public const string AllIssuesPath = "issues.json";

        /// <summary>
        /// All Proejcts Path
        /// </summary>
        public const string AllProjectsPath = "projects.json?include=trackers";

        /// <summary>
        /// Issue Status Path
        /// </summary>
        public const string AllIssueStatusesPath = "issue_statuses.json";

        /// <summary>
        /// Issue Priorities Path
        /// </summary>
        public const string AllPrioritiesPath = "enumerations/issue_priorities.json";

        /// <summary>
        /// Get a user by name (mail adress)
        /// </summary>
        public const string UsersByNamePath = "users.json?name={0}";
    }
}
