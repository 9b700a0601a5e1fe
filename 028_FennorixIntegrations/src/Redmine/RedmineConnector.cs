/*
 * Turns name-based issue requests into Redmine calls. The create and update methods look up
 * project, tracker, status, priority and user by name through IRedmineClient, write the found ids
 * onto the passed object, then send it. Each lookup fetches a fresh list and compares names
 * trimmed and upper-cased, and a name that is not found throws a FunctionalException. The async
 * methods let FunctionalException through and wrap any other exception in a TechnicalException.
 * The synchronous variants block on the async ones through Task.Run.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.Integrations.Redmine.Objects;
using Qframework.Common.Exceptions;
using Fennorix.Integrations.Properties;
using Microsoft.IdentityModel.Tokens;

namespace Fennorix.Integrations.Redmine
{
    public class RedmineConnector
    {
        private readonly IRedmineClient _redmineClient;

        public RedmineConnector(string redmineUrl, string apiKey)
        {
            _redmineClient = new RedmineClient(redmineUrl, apiKey);
        }

        /// <summary>
        /// Accepts any IRedmineClient, so callers can supply their own implementation instead of
        /// the HTTP one.
        /// </summary>
        public RedmineConnector(IRedmineClient redmineClient)
        {
            _redmineClient = redmineClient;
        }

        /// <summary>
        /// Runs the async method on the thread pool and blocks until it ends. Failures surface
        /// wrapped in an AggregateException, and the same holds for the .Result and .Wait calls
        /// below.
        /// </summary>
        public void DeleteIssue(int issueId) => Task.Run(async () => await DeleteIssueAsync(issueId)).Wait();

        public async Task DeleteIssueAsync(int issueId)
        {
            try
            {
                await _redmineClient.DeleteIssue(issueId);
            }
            catch (FunctionalException)
            {
                // Lookup misses and API error replies are already FunctionalExceptions and keep
                // their own message.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, such as a network error, becomes a TechnicalException with a
                // generic message and the cause as its inner exception.
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, e);
            }
        }

        public int CreateIssue(CreateRedmineIssueObject issue) => Task.Run(async () => await CreateIssueAsync(issue)).Result;

        /// <summary>
        /// The order of steps matters: the tracker is searched within the project found first,
        /// because trackers come from that project's list. The passed object is changed in place,
        /// so its ids stay set after the call.
        /// </summary>
        public async Task<int> CreateIssueAsync(CreateRedmineIssueObject issue)
        {
            try
            {
                var project = await GetProjectByName(issue.ProjectName);
                issue.ProjectId = project.Id;

                var tracker = GetTrackerByNameAndProject(issue.TrackerName, project);
                issue.TrackerId = tracker.Id;

                var status = await GetIssueStatusByName(issue.StatusName);
                issue.StatusId = status.Id;

                var priority = await GetPriorityByName(issue.PriorityName);
                issue.PriorityId = priority.Id;

                // An empty AssignedToName skips the lookup and leaves AssignedToId null, so the
                // JSON omits the assignee. A given but unknown mail throws instead.
                if (!issue.AssignedToName.IsNullOrEmpty())
                {
                    var user = await GetUserByMail(issue.AssignedToName);
                    issue.AssignedToId = user?.Id;
                }

                return await _redmineClient.CreateIssue(issue);
            }
            catch (FunctionalException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, e);
            }
        }

        public void UpdateIssue(UpdateRedmineIssueObject issue, int issueId) => Task.Run(async () => await UpdateIssueAsync(issue, issueId)).Wait();

        public async Task UpdateIssueAsync(UpdateRedmineIssueObject issue, int issueId)
        {
            try
            {
                // Each name is resolved only when given. An empty name leaves its id null, so that
                // field stays out of the update body.
                if (!issue.StatusName.IsNullOrEmpty())
                {
                    var status = await GetIssueStatusByName(issue.StatusName);
                    issue.StatusId = status.Id;
                }

                if (!issue.PriorityName.IsNullOrEmpty())
                {
                    var priority = await GetPriorityByName(issue.PriorityName);
                    issue.PriorityId = priority.Id;
                }

                if (!issue.AssignedToName.IsNullOrEmpty())
                {
                    var user = await GetUserByMail(issue.AssignedToName);
                    issue.AssignedToId = user?.Id;
                }

                await _redmineClient.UpdateIssue(issue, issueId);
            }
            catch (FunctionalException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new TechnicalException(Resources.TechnicalExceptionErrorMessage, e);
            }
        }

        private async Task<RedmineProject> GetProjectByName(string projectName)
        {
            var projects = await _redmineClient.GetProjects();

            // Matching ignores case and surrounding spaces: " Web " matches "WEB". The first match
            // wins if names repeat.
            var project = projects.FirstOrDefault(p => p.Name.Trim().ToUpper().Equals(projectName.Trim().ToUpper()));
            if (project == null)
            {
                throw new FunctionalException(
                    string.Format(Resources.RedmineProjectNotFoundExceptionMessage, projectName));
            }

            return project;
        }

        /// <summary>
        /// Searches only the trackers listed on the given project, so a tracker that exists only on
        /// another project still throws here.
        /// </summary>
        private RedmineTracker GetTrackerByNameAndProject(string trackerName, RedmineProject project)
        {
            var tracker =
                project.Trackers.FirstOrDefault(
                    t => t.Name.Trim().ToUpper().Equals(trackerName.Trim().ToUpper()));
            if (tracker == null)
            {
                throw new FunctionalException(
                    string.Format(Resources.RedmineTrackerNotFoundExceptionMessage, trackerName));
            }

            return tracker;
        }

        private async Task<RedmineIssueStatus> GetIssueStatusByName(string statusName)
        {
            var statuses = await _redmineClient.GetIssueStatuses();

            var status = statuses.FirstOrDefault(s => s.Name.Trim().ToUpper().Equals(statusName.Trim().ToUpper()));
            if (status == null)
            {
                throw new FunctionalException(
                    string.Format(Resources.RedmineIssueStatusNotFoundExceptionMessage, statusName));
            }

            return status;
        }

        private async Task<RedminePriority> GetPriorityByName(string priorityName)
        {
            var priorities = await _redmineClient.GetPriorities();

            var priority =
                priorities.FirstOrDefault(p => p.Name.Trim().ToUpper().Equals(priorityName.Trim().ToUpper()));
            if (priority == null)
            {
                throw new FunctionalException(
                    string.Format(Resources.RedminePriorityNotFoundExceptionMessage, priorityName));
            }

            return priority;
        }

        /// <summary>
        /// Turns the client's null result (no matching mail) into a FunctionalException, so callers
        /// never receive null.
        /// </summary>
        private async Task<RedmineUser> GetUserByMail(string mail)
        {
            var user = await _redmineClient.GetUserByMail(mail);
            if (user == null)
            {
                throw new FunctionalException(
                    string.Format(Resources.RedmineUserNotFoundExceptionMessage, mail));
            }

            return user;
        }
    }
}
