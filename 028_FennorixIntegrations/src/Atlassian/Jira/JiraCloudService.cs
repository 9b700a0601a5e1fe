using Fennorix.Integrations.Atlassian.Jira.Results;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Text;
using Qframework.Common.Exceptions;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System;

namespace Fennorix.Integrations.Atlassian.Jira
{
    /// <summary>
    /// Thin client for the tracker's REST API v3. Each call opens its own HttpClient, authenticates
    /// with Basic auth and turns error replies into FunctionalException. InitializeJiraCloudService
    /// must be called before any request.
    /// </summary>
    public class JiraCloudService : IJiraCloudService
    {
        private const string pathGetProjects = "/rest/api/3/project/search";
        private const string pathGetIssueTypes = "/rest/api/3/issuetype";
        private const string pathGetUsers = "/rest/api/3/users/search";
        private const string pathCreateIssue = "/rest/api/3/issue";
        private const string pathGetPriorityId = "/rest/api/3/priority/search";
        private const string pathGetProjectVersions = "/rest/api/3/project/{0}/versions";
        private const string pathAddComment = "/rest/api/3/issue/{0}/comment";
        private const string pathUpdateAndDeleteIssue = "/rest/api/3/issue/{0}";
        private const string pathGetTransitions = "/rest/api/3/issue/{0}/transitions";

        /// <summary>
        /// Set only through InitializeJiraCloudService. Calling it again sends all later requests
        /// to the new host with the new token.
        /// </summary>
        private string EncodedApiToken { get; set; }
        private string JiraDomainUrl { get; set; }


        #region InitializeJiraService Method
        /// <summary>
        /// The constructor leaves the service unconfigured. Host and token come later from
        /// InitializeJiraCloudService.
        /// </summary>
        public JiraCloudService()
        {
        }

        /// <summary>
        /// This method is used to parse domain and apiToken for call api
        /// </summary>
        /// <param name="encodedApiToken">encoded Api token of Jira used for verification</param> 
        /// <param name="jiraDomainUrl">Jira instance domain host name</param>
        public void InitializeJiraCloudService(string encodedApiToken, string jiraDomainUrl)
        {
            EncodedApiToken = encodedApiToken;
            JiraDomainUrl = jiraDomainUrl;
        }
        #endregion

        #region Private GET,POST, PUT and DELETE Async method (used to call jira cloud api)

        /// <summary>
        /// Reads an error reply body. A body that is empty or not JSON gives a FunctionalException
        /// with the reply's status instead.
        /// </summary>
        private static JiraErrorResponse ParseErrorResponse(HttpResponseMessage response, string responseContent)
        {
            JiraErrorResponse errorResponse = null;
            try
            {
                errorResponse = JsonConvert.DeserializeObject<JiraErrorResponse>(responseContent);
            }
            catch (JsonException)
            {
            }

            return errorResponse ?? throw new FunctionalException($"{(int)response.StatusCode} {response.ReasonPhrase}");
        }

        /// <summary>
        /// This method is used to call the Jira cloud API's for GET.
        /// </summary>
        /// <param name="path">request path</param>
        /// <returns>response</returns>
        private async Task<T> GetAsync<T>(string path)
        {
            // Until InitializeJiraCloudService runs, JiraDomainUrl is null, which concatenates as
            // empty. That leaves a URL with no host, so the request fails.
            var url = JiraDomainUrl + "/" + path;

            // A new client is created and disposed for every call, so headers set here never carry
            // over to another request.
            using (var client = new HttpClient())
            {
                // The token goes into the Basic header unchanged, so the caller must pass
                // credentials already encoded for Basic auth.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", EncodedApiToken);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var response = await client.GetAsync(url);
                // The body is read before the status check because both the success path and the
                // error path parse it.
                var responseContent = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<T>(responseContent);
                }

                // Error Handling                    
                JiraErrorResponse jsonResponse = ParseErrorResponse(response, responseContent);
                List<string> errors = jsonResponse.ErrorMessages;

                // The message lists ErrorMessages one per line, then one "key: value" line per
                // field error. For example, ["Issue does not exist"] plus {summary: "Field
                // required"} gives "Issue does not exist\nsummary: Field required\n". With both
                // empty, the exception message is empty.
                var errorText = string.Join("\n", errors);
                // The separating newline is added only when there were general messages, so a
                // reply with field errors alone does not start with a blank line.
                if (!string.IsNullOrEmpty(errorText))
                {
                    errorText = errorText + "\n";
                }

                foreach (KeyValuePair<string, string> error in jsonResponse.Errors)
                {
                    errorText = string.Concat(errorText, error.Key, ": ", error.Value, "\n");
                }

                // Every non-success reply ends here, so callers see FunctionalException rather
                // than a raw status code.
                throw new FunctionalException(errorText);
            }
        }

        private async Task<T> PostAsync<T>(string path, string json)
        {
            var url = JiraDomainUrl + "/" + path;

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", EncodedApiToken);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The json string is sent unchanged as UTF-8, so it must already match the
                // tracker's request format.
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, content);
                var responseContent = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<T>(responseContent);
                }

                // Error Handling                    
                JiraErrorResponse jsonResponse = ParseErrorResponse(response, responseContent);
                List<string> errors = jsonResponse.ErrorMessages;

                var errorText = string.Join("\n", errors);
                if (!string.IsNullOrEmpty(errorText))
                {
                    errorText = errorText + "\n";
                }

                foreach (KeyValuePair<string, string> error in jsonResponse.Errors)
                {
                    errorText = string.Concat(errorText, error.Key, ": ", error.Value, "\n");
                }

                throw new FunctionalException(errorText);
            }
        }

        private async Task PostAsync(string path, string json)
        {
            var url = JiraDomainUrl + "/" + path;

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", EncodedApiToken);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, content);
                var responseContent = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    // On success the reply body is ignored. This overload serves calls whose
                    // result is not needed.
                    return;
                }

                // Error Handling                    
                JiraErrorResponse jsonResponse = ParseErrorResponse(response, responseContent);
                List<string> errors = jsonResponse.ErrorMessages;

                var errorText = string.Join("\n", errors);
                if (!string.IsNullOrEmpty(errorText))
                {
                    errorText = errorText + "\n";
                }

                foreach (KeyValuePair<string, string> error in jsonResponse.Errors)
                {
                    errorText = string.Concat(errorText, error.Key, ": ", error.Value, "\n");
                }

                throw new FunctionalException(errorText);
            }
        }

        private async Task<string> PutAsync(string path, string json)
        {
            var url = JiraDomainUrl + "/" + path;

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", EncodedApiToken);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PutAsync(url, content);
                var responseContent = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    // The reply is returned as raw text rather than deserialized, since no result
                    // type is given.
                    return responseContent;
                }

                // Error Handling                    
                JiraErrorResponse jsonResponse = ParseErrorResponse(response, responseContent);
                List<string> errors = jsonResponse.ErrorMessages;

                var errorText = string.Join("\n", errors);
                if (!string.IsNullOrEmpty(errorText))
                {
                    errorText = errorText + "\n";
                }

                foreach (KeyValuePair<string, string> error in jsonResponse.Errors)
                {
                    errorText = string.Concat(errorText, error.Key, ": ", error.Value, "\n");
                }

                throw new FunctionalException(errorText);
            }
        }

        private async Task Delete(string path)
        {
            var url = JiraDomainUrl + "/" + path;
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", EncodedApiToken);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var response = await client.DeleteAsync(url);
                var responseContent = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    return;
                }

                // Error Handling                    
                JiraErrorResponse jsonResponse = ParseErrorResponse(response, responseContent);
                List<string> errors = jsonResponse.ErrorMessages;

                var errorText = string.Join("\n", errors);
                if (!string.IsNullOrEmpty(errorText))
                {
                    errorText = errorText + "\n";
                }

                foreach (KeyValuePair<string, string> error in jsonResponse.Errors)
                {
                    errorText = string.Concat(errorText, error.Key, ": ", error.Value, "\n");
                }

                throw new FunctionalException(errorText);
            }
        }

        #endregion

        #region Get Issue Types

        /// <summary>
        /// This Method is used to get list of issue type from jira
        /// </summary>
        /// <returns>All list of issue types</returns>
        public async Task<List<JiraSearchIssueTypeResult>> GetIssueTypes()
        {
            return await GetAsync<List<JiraSearchIssueTypeResult>>(pathGetIssueTypes);
        }
        #endregion

        #region Get Projects By Name
        /// <summary>
        /// This method returns the Jira Projects that contain the search string.
        /// This method is used during the Workflow Tasks configuration setup.
        /// </summary>
        /// <param name="projectName">The name of the project to search for</param>
        /// <returns>A list of projects the search string is contained in</returns>
        public async Task<JiraSearchProjectsResult> GetProjectsByName(string projectName)
        {
            // add the search string as a query parameter so it can be
            // sent to Jira.
            var queryString = "?query=" + Uri.EscapeDataString(projectName);
            // The search text is escaped so spaces and symbols survive as one query value, e.g.
            // "My Proj" becomes "My%20Proj". A null name makes Uri.EscapeDataString throw
            // ArgumentNullException before any request is sent.
            return await GetAsync<JiraSearchProjectsResult>("/rest/api/3/project/search/" + queryString);
        }

        #endregion

        #region Get Jira Users
        /// <summary>
        /// Get all Jira Users
        /// </summary>
        /// <returns>List of all Jira Users</returns>
        public async Task<List<JiraUsersResult>> GetUsers()
        {
            return await GetAsync<List<JiraUsersResult>>(pathGetUsers);
        }

        #endregion

        #region Get Priorities By Name and Project Id

        /// <summary>
        /// This method returns the Jira Priority Id for the given  priority and 
        /// the given Project Id
        /// </summary>
        /// <param name="priorityName">The name of the priority to search for</param>
        /// <param name="projectId">The project id to search for the priority</param>
        /// <returns>A list of Jira priorities with the same sent in priority name.</returns>
        public async Task<JiraSearchPrioritiesResult> GetPrioritiesByNameAndProjectId(string priorityName, string projectId)
        {
            // Both values are escaped independently. A null in either throws ArgumentNullException
            // before the request is sent.
            var queryString = "?projectId=" + Uri.EscapeDataString(projectId) + "&priorityName=" + Uri.EscapeDataString(priorityName);
            return await GetAsync<JiraSearchPrioritiesResult>("/rest/api/3/priority/search/" + queryString);
        }

        #endregion

        #region Get Project Versions
        /// <summary>
        /// This method returns a list of Versions for the given Jira Project Id.
        /// </summary>
        /// <param name="projectId">The id of the project who's versions we want to list.</param>
        /// <returns>A list of project versions.</returns>
        public async Task<List<JiraVersion>> GetProjectVersions(string projectId)
        {
            // projectId fills the {0} placeholder without escaping, so it must be a plain id or
            // key.
            return await GetAsync<List<JiraVersion>>(string.Format(pathGetProjectVersions, projectId) ?? "");
        }

        #endregion

        #region Create Jira Issue
        /// <summary>
        /// Create task in JIRA with given json 
        /// </summary>
        /// <param name="json">request json</param>
        /// <returns>response</returns>
        public async Task<JiraCreateIssueResponse> CreateIssue(string json)
        {
            return await PostAsync<JiraCreateIssueResponse>(pathCreateIssue, json);
        }

        #endregion

        #region Add Comment
        /// <summary>
        ///  Create comment in JIRA with given json 
        /// </summary>
        /// <param name="issueKey">issue number(key) of jira task</param>
        /// <param name="json">request  json</param>
        /// <returns>the added comment</returns>
        public async Task<JiraAddCommentResponse> PostComment(string issueKey, string json)
        {
            return await PostAsync<JiraAddCommentResponse>(string.Format(pathAddComment, issueKey) ?? "", json);
        }
        #endregion

        #region Get Transitions for Issue (Task Status)
        /// <summary>
        /// This method is used to get list of Status of the Jira Task
        /// </summary>
        /// <param name="issueKey">Issue number of jira task</param>
        /// <returns>List of Task Statuses as transitions</returns>
        public async Task<JiraSearchTransitionsResult> GetTransitions(string issueKey)
        {
            return await GetAsync<JiraSearchTransitionsResult>(string.Format(pathGetTransitions, issueKey) ?? "");
        }
        #endregion

        #region Update Status for Jira Tasks

        /// <summary>
        /// Update status of jira task 
        /// </summary>
        /// <param name="issueKey">issue number(key) of jira task</param>
        /// <param name="json">request  json</param>
        /// <returns>no return value</returns>
        public async Task UpdateStatus(string issueKey, string json)
        {
            // Status changes post to the same transitions path that GetTransitions reads.
            await PostAsync(string.Format(pathGetTransitions, issueKey) ?? "", json);
        }
        #endregion

        #region Delete, Get Proj Id with Issue Key, Update Jira Issue
        /// <summary>
        /// This method is used to get projectId using issuekey of jira
        /// </summary>
        /// <param name="issueKey">issue number(key) of jira task</param>
        /// <returns>the issue with its project</returns>
        public async Task<JiraSearchProjectIdWithIssueKeyResult> GetProjectIdWithIssueKey(string issueKey)
        {
            // The full issue is read from the same path used for update and delete. Only the
            // fields mapped by the result type are kept.
            return await GetAsync<JiraSearchProjectIdWithIssueKeyResult>(string.Format(pathUpdateAndDeleteIssue, issueKey) ?? "");

        }

        /// <summary>
        /// Update jira task with given json along with issue number(key) of jira task
        /// </summary>
        /// <param name="issueKey">issue number(key) of jira task</param>
        /// <param name="json">request  json</param>
        /// <returns>no value</returns>
        public async Task UpdateIssue(string issueKey, string json)
        {
            // The reply text from PutAsync is discarded. Failures still surface as
            // FunctionalException.
            await PutAsync(string.Format(pathUpdateAndDeleteIssue, issueKey) ?? "", json);
        }

        /// <summary>
        /// Delete jira task along with given issue number(key) of jira task
        /// </summary>
        /// <param name="issueKey">issue number(key) of jira task</param>
        /// <returns>no return value</returns>        
        public async Task DeleteIssue(string issueKey)
        {
            // A failed delete throws FunctionalException with the tracker's messages. Success
            // returns nothing.
            await Delete(string.Format(pathUpdateAndDeleteIssue, issueKey) ?? "");
        }
        #endregion
    }
}
