using Fennorix.Integrations.Redmine.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Redmine
{
    /// <summary>
    /// Issues are identified by integer id, while other lookups use strings such as a mail address.
    /// </summary>
    public interface IRedmineClient
    {
        /// <summary>
        /// Delete Issue in Redmine
        /// </summary>
        /// <param name="issueId">Issue to delete</param>
        /// <returns></returns>
        Task DeleteIssue(int issueId);

        /// <summary>
        /// Create Issue in Redmine
        /// </summary>
        /// <param name="issue"></param>
        /// <returns>Creted Issue Id</returns>
        Task<int> CreateIssue(CreateRedmineIssueObject issue);

        /// <summary>
        /// Update Issue in Redmine
        /// </summary>
        /// <param name="issue"></param>
        /// <param name="issueId"></param>
        /// <returns></returns>
        Task UpdateIssue(UpdateRedmineIssueObject issue, int issueId);

        /// <summary>
        /// Get Redmine Projects
        /// </summary>
        /// <returns></returns>
        Task<List<RedmineProject>> GetProjects();

        /// <summary>
        /// Get Redmine Issue Statuses
        /// </summary>
        /// <returns></returns>
        Task<List<RedmineIssueStatus>> GetIssueStatuses();

        /// <summary>
        /// Get Issue Priorities
        /// </summary>
        /// <returns></returns>
        Task<List<RedminePriority>> GetPriorities();

        /// <summary>
        /// Get Redmine User by mail
        /// </summary>
        /// <param name="mail">Mail adress</param>
        /// <returns>Redmine User</returns>
        Task<RedmineUser> GetUserByMail(string mail);
    }
}
