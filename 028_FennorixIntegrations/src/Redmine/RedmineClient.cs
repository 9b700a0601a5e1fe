/*
 * Wraps the Redmine REST API. Each call builds a fresh HttpClient with the configured base URL, a
 * JSON Accept header and the API key header, then sends one request. HandleErrorsIfNeeded turns
 * any non-success status into a FunctionalException. Reads deserialize the body into a reply shape
 * and return its list, user or id. Writes wrap the payload in RedmineIssueWrapper and serialize it
 * with Newtonsoft.Json. Only the URL and key are kept between calls.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Fennorix.Integrations.Redmine.Objects;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;

namespace Fennorix.Integrations.Redmine
{
    public class RedmineClient : IRedmineClient
    {
        private readonly string _redmineUrl;
        private readonly string _apiKey;

        public RedmineClient(string redmineUrl, string apiKey)
        {
            _redmineUrl = redmineUrl;
            _apiKey = apiKey;
        }

        private HttpClient GetClient()
        {
            var client = new HttpClient();

            // Relative paths such as issues.json resolve against this base. Under the usual Uri
            // rules, a base without a trailing slash loses its last path segment.
            client.BaseAddress = new Uri(_redmineUrl);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("X-Redmine-API-Key", _apiKey);

            return client;
        }

        /// <summary>
        /// Sends DELETE issues/{id}.json. A non-success reply throws; otherwise the method returns
        /// without reading a body.
        /// </summary>
        public async Task DeleteIssue(int issueId)
        {
            using (var client = GetClient())
            {
                var response = await client.DeleteAsync($"issues/{issueId}.json");
                response.HandleErrorsIfNeeded();
            }
        }

        public async Task<int> CreateIssue(CreateRedmineIssueObject issue)
        {
            using (var client = GetClient())
            {
                var content = GetStringContentFromObject(new RedmineIssueWrapper<CreateRedmineIssueObject>(issue));
                var response = await client.PostAsync("issues.json", content);
                response.HandleErrorsIfNeeded();

                var createIssueResponse = await DeserializeResponse<CreateRedmineIssueResponse>(response);

                // The id comes from issue.id in the reply. A body without an issue object leaves
                // Issue null, and this line then throws a NullReferenceException.
                return createIssueResponse.Issue.Id;
            }
        }

        public async Task UpdateIssue(UpdateRedmineIssueObject issue, int issueId)
        {
            using (var client = GetClient())
            {
                var content = GetStringContentFromObject(new RedmineIssueWrapper<UpdateRedmineIssueObject>(issue));
                var response = await client.PutAsync($"issues/{issueId}.json", content);
                response.HandleErrorsIfNeeded();
            }
        }

        public async Task<List<RedmineProject>> GetProjects()
        {
            using (var client = GetClient())
            {
                // include=trackers makes each project carry its tracker list, which the connector
                // needs to resolve tracker names per project.
                var response = await client.GetAsync("projects.json?include=trackers");
                response.HandleErrorsIfNeeded();

                var projects = await DeserializeResponse<RedmineProjectsResponse>(response);

                return projects.Projects;
            }
        }

        public async Task<List<RedmineIssueStatus>> GetIssueStatuses()
        {
            using (var client = GetClient())
            {
                var response = await client.GetAsync("issue_statuses.json");
                response.HandleErrorsIfNeeded();

                var statuses = await DeserializeResponse<RedmineIssueStatusesResponse>(response);

                return statuses.IssueStatuses;
            }
        }

        public async Task<List<RedminePriority>> GetPriorities()
        {
            using (var client = GetClient())
            {
                var response = await client.GetAsync("enumerations/issue_priorities.json");
                response.HandleErrorsIfNeeded();

                var priorities = await DeserializeResponse<RedminePrioritiesResponse>(response);

                return priorities.IssuePriorities;
            }
        }

        public async Task<RedmineUser> GetUserByMail(string mail)
        {
            // A null or empty mail returns null without sending any request.
            if (mail.IsNullOrEmpty()) return null;
            using (var client = GetClient())
            {
                // The address is escaped for the query string. The name filter can return several
                // users, so the list is narrowed below.
                var response = await client.GetAsync($"users.json?name={Uri.EscapeDataString(mail)}");
                response.HandleErrorsIfNeeded();

                var users = await DeserializeResponse<RedmineUsersResponse>(response);

                // Both sides are trimmed and upper-cased, so " Foo " matches "FOO". No match
                // yields null.
                var user = users.Users.FirstOrDefault(u => u.Mail.Trim().ToUpper().Equals(mail.Trim().ToUpper()));

                return user;
            }
        }

        /// <summary>
        /// Uses default serializer settings, so snake_case names come only from the attributes on
        /// the payload types. The body is sent as UTF-8 application/json.
        /// </summary>
        private StringContent GetStringContentFromObject(object obj)
        {
            var serializedObject = JsonConvert.SerializeObject(obj);

            return new StringContent(serializedObject, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Reads the whole body as text and lets Newtonsoft.Json map it onto T. An empty body gives
        /// null for reference types.
        /// </summary>
        private async Task<T> DeserializeResponse<T>(HttpResponseMessage response)
        {
            var responseReader = new StreamReader(await response.Content.ReadAsStreamAsync());
            var jsonResponse = responseReader.ReadToEnd();

            return JsonConvert.DeserializeObject<T>(jsonResponse);
        }
    }
}
