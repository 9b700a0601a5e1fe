/*
 * Declares an async Jira Cloud client: a setup call taking an API token and domain URL, lookups of
 * issue types, projects, users, priorities, versions and transitions, and calls that create,
 * comment on, update and delete issues.
 */
using Fennorix.Integrations.Atlassian.Jira.Results;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Atlassian.Jira
{
    public interface IJiraCloudService
    {
        void InitializeJiraCloudService(string apiToken, string jiraDomainUrl);
        Task<List<JiraSearchIssueTypeResult>> GetIssueTypes();
        Task<JiraSearchProjectsResult> GetProjectsByName(string projectName);
        Task<List<JiraUsersResult>> GetUsers();
        Task<JiraSearchPrioritiesResult> GetPrioritiesByNameAndProjectId(string priorityName, string projectId);
        Task<List<JiraVersion>> GetProjectVersions(string projectId);
        Task<JiraSearchTransitionsResult> GetTransitions(string issueKey);
        Task<JiraSearchProjectIdWithIssueKeyResult> GetProjectIdWithIssueKey(string issueKey);
        /// <summary>
        /// Request bodies arrive as ready-made JSON strings, so callers build the payload.
        /// </summary>
        Task<JiraCreateIssueResponse> CreateIssue(string json);
        Task<JiraAddCommentResponse> PostComment(string issueKey, string json);
        /// <summary>
        /// These three calls return only completion, no result.
        /// </summary>
        Task UpdateStatus(string issueKey, string json);
        Task UpdateIssue(string issueKey, string json);
        Task DeleteIssue(string issueKey);
    }
}
