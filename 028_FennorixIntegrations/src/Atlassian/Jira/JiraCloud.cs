using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fennorix.Integrations.Atlassian.Jira;
using Fennorix.Integrations.Atlassian.Jira.DTO;
using Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Input;
using Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Input.Comment;
using Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Input.CreateIssue;
using Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Input.Transition;
using Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Input.UpdatePriority;
using Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Output;
using Fennorix.Integrations.Atlassian.Jira.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;

namespace Fennorix.Integrations.Atlassian.Jira
{
    /// <summary>
    /// Wraps the Jira Cloud REST operations. Names such as project, issue type, user, priority,
    /// version and transition are resolved to ids before requests are built. Each async method has
    /// a blocking twin.
    /// </summary>
    public class JiraCloud
    {
        /// <summary>
        /// Set once by a constructor and used for every request.
        /// </summary>
        private readonly IJiraCloudService _jiraCloudService;

        /// <summary>
        /// Creates an object that contains methods to use the Jira API REST to create issues, update status, material fields, send comments etc.
        /// </summary>
        /// <param name="email">Email of an user with access to the events.</param>
        /// <param name="apiToken">API Token.</param>
        /// <param name="jiraDomainUrl">The URL of the user's Jira workspace.</param>
        public JiraCloud(string email, string apiToken, string jiraDomainUrl)
        {
            // Checks run in the order token, email, URL. When several are missing, only the first
            // one is reported.
            if (string.IsNullOrEmpty(apiToken))
            {
                throw new FunctionalException(string.Format(Resources.ParameterShouldntBeEmpty, "Token"));
            }

            if (string.IsNullOrEmpty(email))
            {
                throw new FunctionalException(string.Format(Resources.ParameterShouldntBeEmpty, "Email"));
            }

            if (string.IsNullOrEmpty(jiraDomainUrl))
            {
                throw new FunctionalException(string.Format(Resources.ParameterShouldntBeEmpty, "Url"));
            }

            // The pair is in the user:password form used by HTTP Basic credentials. Base64 turns
            // every 3 UTF-8 bytes into 4 characters, rounding up, so a 20-byte pair becomes 28
            // characters.
            string email_password = $"{email}:{apiToken}";
            string encodedString = Convert.ToBase64String(Encoding.UTF8.GetBytes(email_password));

            _jiraCloudService = new JiraCloudService();
            // The service gets only the encoded credential and the workspace URL. The plain token
            // is not kept in this object.
            _jiraCloudService.InitializeJiraCloudService(encodedString, jiraDomainUrl);
        }

        /// <summary>
        /// This constructor lets callers supply a service. The argument is not checked, so a null
        /// only fails on the first call that uses it.
        /// </summary>
        public JiraCloud(IJiraCloudService jiraCloudService)
        {
            _jiraCloudService = jiraCloudService;
        }

        /// <summary>
        /// Finds the project ID by the project name.
        /// </summary>
        /// <param name="projectName">
        /// The name of the Jira project.
        /// </param>
        /// <returns>
        /// A string containing the project ID or an Exception in case that there is no project with the requested name in the workspace.
        /// </returns>
        /// <exception cref="FunctionalException">
        /// Thrown if no project is found with the specified name.
        /// </exception>
        public async Task<string> GetProjectId(string projectName)
        {
            // Results from the service are checked again, so only an exact name match, ignoring
            // case, is accepted. The first such match wins.
            JiraSearchProjectsResult projects = await _jiraCloudService.GetProjectsByName(projectName);
            
            foreach (JiraProject project in projects.Values)
            {
                // Comparison ignores case, so "Alpha" and "ALPHA" resolve to the same project.
                if (String.Equals(project.Name, projectName, StringComparison.OrdinalIgnoreCase))
                {
                    return project.Id;
                }
            }

            throw new FunctionalException(string.Format(Resources.ProjectWithNameNotFound, projectName));
        }

        /// <summary>
        /// Finds the issue type ID by the issue type name.
        /// </summary>
        /// <param name="issueTypeName">
        /// The name of the issue type from Jira.
        /// </param>
        /// <param name="projectId">
        /// The ID of the Jira project.
        /// </param>
        /// <returns>
        /// A string containing the issue type ID or an Exception in case that there is no issue type with the requested name in the workspace.
        /// </returns>
        /// <exception cref="FunctionalException">
        /// Thrown if no issue type is found with the specified name or no issue type is found in the project.
        /// </exception>
        public async Task<string> GetIssueTypeId(string issueTypeName, string projectId)
        {
            List<JiraSearchIssueTypeResult> issueTypes = await _jiraCloudService.GetIssueTypes();
            // An empty string here means no unscoped fallback has been found.
            string genericIssueTypeId = "";

            foreach (JiraSearchIssueTypeResult issue in issueTypes)
            {
                // A type matches on its display name or its untranslated name, both ignoring case.
                if (String.Equals(issue.Name, issueTypeName, StringComparison.OrdinalIgnoreCase) || String.Equals(issue.UntranslatedName, issueTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    // A project-scoped type for this project wins at once. A scoped type belonging
                    // to another project is skipped even if its name matches.
                    if (issue.Scope != null && issue.Scope.Project.Id == projectId)
                    {
                        return issue.Id;
                    }    

                    // An unscoped type is only remembered as a fallback, and the loop keeps
                    // looking for a scoped one. If several unscoped types match, the last one seen
                    // is used.
                    if (issue.Scope == null)
                    {
                        genericIssueTypeId = issue.Id;
                    }
                }
            }

            if (!string.IsNullOrEmpty(genericIssueTypeId))
            {
                return genericIssueTypeId;
            }

            throw new FunctionalException(string.Format(Resources.IssueTypeWithNameNotFound, issueTypeName));
        }

        /// <summary>
        /// Finds the user ID by the user display name.
        /// </summary>
        /// <param name="displayName">
        /// The name of the user display name from Jira.
        /// </param>
        /// <returns>
        /// A string containing the user ID or an Exception in case that there is no user with the requested display name in the workspace.
        /// </returns>
        /// <exception cref="FunctionalException">
        /// Thrown if no user is found with the specified display name.
        /// </exception>
        public async Task<string> GetUserId(string displayName)
        {
            // All users are listed and matched locally. If display names repeat, the first match
            // is returned.
            List<JiraUsersResult> users = await _jiraCloudService.GetUsers();
            foreach (JiraUsersResult user in users)
            {
                if (String.Equals(user.DisplayName, displayName, StringComparison.OrdinalIgnoreCase))
                {
                    // The account id is returned, which is what the assignee and reporter
                    // identifiers carry.
                    return user.AccountId;
                }
            }

            throw new FunctionalException(string.Format(Resources.UserWithDisplayNameNotFound, displayName));
        }

        /// <summary>
        /// Finds the priority ID by the priority name.
        /// </summary>
        /// <param name="priorityName">
        /// The name of the priority from Jira.
        /// </param>
        /// <param name="projectId">
        /// The ID of the Jira project.
        /// </param>
        /// <returns>
        /// A string containing the priority ID or an Exception in case that there is no priority with the requested name in the workspace.
        /// </returns>
        /// <exception cref="FunctionalException">
        /// Thrown if no priority is found with the specified name or no priority is found in the project.
        /// </exception>
        public async Task<string> GetPriorityId(string priorityName, string projectId)
        {
            JiraSearchPrioritiesResult priorities = await _jiraCloudService.GetPrioritiesByNameAndProjectId(priorityName, projectId);

            // The service result is filtered again so only an exact name match, ignoring case, is
            // accepted.
            foreach (JiraPriority priority in priorities.Values)
            {
                if (String.Equals(priority.Name, priorityName, StringComparison.OrdinalIgnoreCase))
                {
                    return priority.Id;
                }
            }

            throw new FunctionalException(string.Format(Resources.PriorityWithNameNotFound, priorityName));
        }

        /// <summary>
        /// Finds the versions ID by the versions name.
        /// </summary>
        /// <param name="projectVersionNames">
        /// The names of the versions from Jira.
        /// </param>
        /// <param name="projectId">
        /// The ID of the Jira project.
        /// </param>
        /// <returns>
        /// A List of strings where each string contains the version ID or an Exception in case that there is no version with the requested name in the workspace.
        /// </returns>
        /// <exception cref="FunctionalException">
        /// Thrown if no version is found with the specified name or no version is found in the project.
        /// </exception>
        public async Task<List<string>> GetProjectVersions(List<string> projectVersionNames, string projectId)
        {
            List<string> versionIds = new List<string>();
            // An empty list returns at once without calling the service.
            if (projectVersionNames.Count == 0)
            {
                return versionIds;
            }

            List<JiraVersion> versions = await _jiraCloudService.GetProjectVersions(projectId);

            foreach(var version in versions)
            {
                if (projectVersionNames.Contains(version.Name))
                {
                    versionIds.Add(version.Id);
                    // This removes matched names from the caller's list, so after the loop it
                    // holds only the names not found, and it is empty on success. The match is
                    // case-sensitive, unlike the other lookups in this class. For example, names
                    // ["1.0","2.0"] with only version 1.0 in the project ends with ["2.0"] and
                    // throws.
                    projectVersionNames.Remove(version.Name);
                }
            }

            if (projectVersionNames.Count == 0)
            {
                return versionIds;
            }
            else
            {
                string versionsNotFound = string.Join(", ", projectVersionNames);
                throw new FunctionalException(string.Format(Resources.FixVersionsNotFound, versionsNotFound));
            }
        }

        /// <summary>
        /// Finds the transition ID by the transition name.
        /// </summary>
        /// <param name="issueKey">
        /// The key of the issue, example PROJ-123.
        /// </param>
        /// <param name="transitionName">
        /// The name of the transition from Jira.
        /// </param>
        /// <returns>
        /// A string containing the transition ID or an Exception in case that there is no transition with the requested name in the workspace.
        /// </returns>
        /// <exception cref="FunctionalException">
        /// Thrown if no transition is found with the specified name for the issue.
        /// </exception>
        public async Task<string> GetTransitionId(string issueKey, string transitionName)
        {
            JiraSearchTransitionsResult transitions = await _jiraCloudService.GetTransitions(issueKey);

            // The first transition whose name matches, ignoring case, is used.
            foreach(var transition in transitions.Transitions)
            {
                if (string.Equals(transition.Name, transitionName, StringComparison.OrdinalIgnoreCase))
                {
                    return transition.Id;
                }
            }

            throw new FunctionalException(string.Format(Resources.TransitionNameNotFound, transitionName));
        }

        /// <summary>
        /// Finds the fix versions ids and formats the data for use in the jira api.
        /// </summary>
        /// <param name="fixVersionNames">The names of the fix versions from Jira.</param>
        /// <param name="projectId">The ID of the Jira project.</param>
        public async Task<List<Identifier>> GetFixVersionIdentifiersByName(List<string> fixVersionNames, string projectId)
        {
            List<Identifier> fixVersionsIdsFormatted = new List<Identifier>();

            // This drops empty entries from the caller's list itself; null entries are kept. If
            // nothing is left, null is returned so the field is left out of the request. For
            // example, ["", "1.0"] becomes ["1.0"] and gives one identifier.
            fixVersionNames.RemoveAll(fixVersionName => fixVersionName == "");
            if (fixVersionNames.Count != 0)
            {
                var fixVersionIds = await GetProjectVersions(fixVersionNames, projectId);
                foreach (var versionId in fixVersionIds)
                {
                    fixVersionsIdsFormatted.Add(new Identifier { Id = versionId });
                }
                return fixVersionsIdsFormatted;
            }

            return null;
        }

        /// <summary>
        /// Calls Jira [Create Issue API](https://developer.atlassian.com/cloud/jira/platform/rest/v3/#api-rest-api-3-issue-post) to create an issue
        /// </summary>
        /// <param name="createIssueDTO">Parameters to create issue</param>
        /// <example>
        /// It's not necessary to enter all the parameters in CreateIssueDTO, only:
        /// - ProjectName
        /// - IssueTypeName 
        /// - Summary
        /// 
        /// Default Issue Type names in Jira:
        /// - Epic
        /// - Task
        /// - Sub-task
        /// - Subtask
        /// - Bug
        /// - Story
        /// 
        /// Examples of stringified JSON that can be entered in the ExtraFieldsJSON parameter:
        /// 
        /// - {"summary":"Issue with summary modified with the ExtraFieldsJSON"}
        /// - {"fields":{"labels":["QUICKFIX", "BETA"]}}
        /// - {"fields":{"summary":"Issue with summary modified with the ExtraFieldsJSON"},"update":{"labels":[{"add":"BETA"}]}}
        /// 
        /// Where to find more information about fields:
        /// - [Jira Create Issue API](https://developer.atlassian.com/cloud/jira/platform/rest/v3/#api-rest-api-3-issue-post)
        /// - [Jira Fields](https://confluence.atlassian.com/jirasoftwarecloud/jql-fields-960812087.html)
        /// </example>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public async Task<JiraCreateIssueResponse> CreateIssueAsync(CreateIssueDTO createIssueDTO)
        {
            // Validation and extra-field parsing come before any network call. Bad input or
            // malformed JSON fails without contacting Jira.
            ValidateCanCreateMinimalIssue(createIssueDTO);

            JObject extraFields = ExtrafieldsParser(createIssueDTO.ExtraFieldsJSON);

            // The project id is needed first because the issue type and priority lookups depend on
            // it.
            string projectId = await GetProjectId(createIssueDTO.ProjectName);
            string issueTypeId = await GetIssueTypeId(createIssueDTO.IssueTypeName, projectId);

            // An empty or null display name skips the lookup, and the field is left out of the
            // request.
            string userIdAssignee = !string.IsNullOrEmpty(createIssueDTO.DisplayNameAssignee) ? await GetUserId(createIssueDTO.DisplayNameAssignee) : null;
            string userIdReporter = !string.IsNullOrEmpty(createIssueDTO.DisplayNameReporter) ? await GetUserId(createIssueDTO.DisplayNameReporter) : null;

            string priorityId = !string.IsNullOrEmpty(createIssueDTO.PriorityName) ? await GetPriorityId(createIssueDTO.PriorityName, projectId) : null;

            // This removes empty labels from the DTO's own list. If none remain, no labels are
            // sent.
            createIssueDTO.Labels?.RemoveAll(label => label == "");
            


            var issueData = new JiraRoot
            {
                Fields = new FieldsCreateIssue
                {
                    Summary = createIssueDTO.Summary,
                    IssueType = new Identifier { Id = issueTypeId },
                    Project = new Identifier { Id = projectId },
                    DueDate = createIssueDTO.DueDate != DateTime.MinValue ? createIssueDTO.DueDate.ToString("yyyy-MM-dd") : null,
                    Assignee = string.IsNullOrEmpty(userIdAssignee) ? null : new Identifier { Id = userIdAssignee },
                    Reporter = string.IsNullOrEmpty(userIdReporter) ? null : new Identifier { Id = userIdReporter },
                    Priority = string.IsNullOrEmpty(priorityId) ? null : new Identifier { Id = priorityId },
                    FixVersions = createIssueDTO.FixVersionNames != null ? await GetFixVersionIdentifiersByName(createIssueDTO.FixVersionNames, projectId) : null,
                    Labels = createIssueDTO.Labels != null && createIssueDTO.Labels.Count != 0 ? createIssueDTO.Labels : null,
                    Description = string.IsNullOrEmpty(createIssueDTO.Description) ? null : new DocContent
                    {
                        Content = new List<BaseContent>
                        {
                    new ParagraphContent
                    {
                        // The description is one paragraph holding one text node; line breaks in
                        // it are not split into paragraphs.
                        Content = new List<BaseContent>
                        {
                            new TextContent
                            {
                                Text = createIssueDTO.Description
                            }
                        }
                    }
                }
                    }
                }
            };

            // Optional fields left null are dropped from the JSON here, so Jira never sees them.
            // The text is then reparsed so the extra fields can be merged over it. Keys in both
            // take the extra value. Arrays are merged item by item by index, so labels ["A","X"]
            // merged with ["B"] give ["B","X"], not ["A","X","B"].
            string jsonData = JsonConvert.SerializeObject(issueData, Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });


            // convert whole json to jObject      
            var jsonObj = JObject.Parse(jsonData);
            // merge two objects
            jsonObj.Merge(extraFields, new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Merge
            });

            // convert back merged jObject to json
            jsonData = jsonObj.ToString();

            JiraCreateIssueResponse result = await _jiraCloudService.CreateIssue(jsonData);
            return result;
        }

        /// <summary>
        /// Calls Jira [Create Issue API](https://developer.atlassian.com/cloud/jira/platform/rest/v3/#api-rest-api-3-issue-post) to create an issue
        /// </summary>
        /// <param name="createIssueDTO">Parameters to create issue</param>
        /// <example>
        /// It's not necessary to enter all the parameters in CreateIssueDTO, only:
        /// - ProjectName
        /// - IssueTypeName 
        /// - Summary
        /// 
        /// Default Issue Type names in Jira:
        /// - Epic
        /// - Task
        /// - Sub-task
        /// - Subtask
        /// - Bug
        /// - Story
        /// 
        /// Examples of stringified JSON that can be entered in the ExtraFieldsJSON parameter:
        /// 
        /// - {"summary":"Issue with summary modified with the ExtraFieldsJSON"}
        /// - {"fields":{"labels":["QUICKFIX", "BETA"]}}
        /// - {"fields":{"summary":"Issue with summary modified with the ExtraFieldsJSON"},"update":{"labels":[{"add":"BETA"}]}}
        /// 
        /// Where to find more information about fields:
        /// - [Jira Create Issue API](https://developer.atlassian.com/cloud/jira/platform/rest/v3/#api-rest-api-3-issue-post)
        /// - [Jira Fields](https://confluence.atlassian.com/jirasoftwarecloud/jql-fields-960812087.html)
        /// </example>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public JiraCreateIssueResponse CreateIssue(CreateIssueDTO createIssueDTO)
        {
            // Task.Run runs the async work off the caller's synchronization context, so blocking
            // on Result does not deadlock. Exceptions, including FunctionalException, reach the
            // caller wrapped in an AggregateException.
            return Task.Run(async () => await CreateIssueAsync(createIssueDTO)).Result;
        }

        /// <summary>
        /// Adds a comment in an issue
        /// 
        /// API documentation:
        /// - [Add comment](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issue-comments/#api-rest-api-3-issue-issuekey-comment-post)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <param name="comment">Comment that will be added to issue</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public async Task<JiraAddCommentResponse> AddCommentAsync(string issueKey, string comment)
        {
            ValidateCanAddComment(issueKey, comment);

            // The comment text goes into a single paragraph with a single text node, the same
            // document shape as the issue description.
            var addCommentJSON = new Comment
            {
                Body = new DocContent
                {
                    Content = new List<BaseContent>
                    {
                        new ParagraphContent
                        {
                            Content = new List<BaseContent>
                            {
                                new TextContent
                                {
                                    Text = comment
                                }
                            }
                        }
                    }
                }
            };

            string jsonData = JsonConvert.SerializeObject(addCommentJSON, Formatting.Indented);
            return await _jiraCloudService.PostComment(issueKey, jsonData);
        }

        /// <summary>
        /// Adds a comment in an issue
        /// 
        /// API documentation:
        /// - [Add comment](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issue-comments/#api-rest-api-3-issue-issuekey-comment-post)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <param name="comment">Comment that will be added to issue</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public JiraAddCommentResponse AddComment(string issueKey, string comment)
        {
            return Task.Run(async () => await AddCommentAsync(issueKey, comment)).Result;
        }

        /// <summary>
        /// Update issue's priority
        /// 
        /// API documentation:
        /// - [Update issue](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-jira-settings/#api-rest-api-3-priority-id-patch)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123.</param>
        /// <param name="priorityName">The update priority value, e.g. "High". </param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public async Task UpdatePriorityAsync(string issueKey, string priorityName)
        {
            ValidateCanUpdatePriority(issueKey, priorityName);

            // Priorities are looked up per project, so the issue's project id is fetched first.
            // This makes two requests before the update is sent.
            JiraSearchProjectIdWithIssueKeyResult projectIdObject = await _jiraCloudService.GetProjectIdWithIssueKey(issueKey);
            string projectId = projectIdObject.Fields.Project.Id;

            string priorityId = await GetPriorityId(priorityName, projectId);

            var fields = new FieldsUpdatePriority
            {
                Priority = new Identifier { Id = priorityId }
            };

            var updatePriorityJSON = new JiraRoot
            {
                Fields = fields
            };

            string jsonData = JsonConvert.SerializeObject(updatePriorityJSON, Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });

            await _jiraCloudService.UpdateIssue(issueKey, jsonData);
        }

        /// <summary>
        /// Update issue's priority
        /// 
        /// API documentation:
        ///  - [Update issue](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-jira-settings/#api-rest-api-3-priority-id-patch)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123.</param>
        /// <param name="priorityName">The update priority value, e.g. "High". </param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public void UpdatePriority(string issueKey, string priorityName)
        {
            // Wait blocks until the update finishes. Any failure surfaces wrapped in an
            // AggregateException, not as the original exception.
            Task task = Task.Run(async () => await UpdatePriorityAsync(issueKey, priorityName));
            task.Wait();
        }

        /// <summary>
        /// Updates the value of the issue's Due Date
        /// 
        /// API documentation:
        /// - [Due Date](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issues/#api-rest-api-3-issue-issueidorkey-put)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <param name="dueDate">The value to which the Due Date will be changed</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public async Task UpdateDueDateAsync(string issueKey, DateTime dueDate = new DateTime())
        {
            ValidateCanUpdateDueDate(issueKey);

            var fields = new FieldsUpdateDueDate
            {
                DueDate = dueDate != DateTime.MinValue ? dueDate.ToString("yyyy-MM-dd") : null
            };

            var updateDueDateJSON = new JiraRoot
            {
                Fields = fields
            };

            // Unlike the other updates, NullValueHandling.Ignore is not set here, so a null due
            // date stays in the body.
            string jsonData = JsonConvert.SerializeObject(updateDueDateJSON, Formatting.Indented);

            await _jiraCloudService.UpdateIssue(issueKey, jsonData);
        }

        /// <summary>
        /// Updates the value of the issue's Due Date
        /// 
        /// API documentation:
        /// - [Due Date](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issues/#api-rest-api-3-issue-issueidorkey-put)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <param name="dueDate">The value to which the Due Date will be changed</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public void UpdateDueDate(string issueKey, DateTime dueDate = new DateTime())
        {
            Task task = Task.Run(async () => await UpdateDueDateAsync(issueKey, dueDate));
            task.Wait();
        }

        /// <summary>
        /// Change the status of an issue
        /// 
        /// API documentation:
        /// - [Change Transition](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issues/#api-rest-api-3-issue-issueidorkey-transitions-post)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <param name="transitionName">The transition value that will be applied to the issue, example Resolve Issue</param>
        /// <param name="extraFieldsJSON">String Json extra fields in body request</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public async Task UpdateStatusAsync(string issueKey, string transitionName, string extraFieldsJSON = null)
        {
            ValidateCanUpdateStatus(issueKey, transitionName);

            JObject extraFields = ExtrafieldsParser(extraFieldsJSON);

            // Transitions are read from the issue itself, so a name only resolves if that
            // transition is offered for this issue.
            string transitionId = await GetTransitionId(issueKey, transitionName);

            var updateStatusJSON = new TransitionRoot
            {
                Transition = new Transition
                {
                    Id = transitionId
                }
            };
            // Same merge as in issue creation: extra fields override matching keys, and arrays
            // merge by index. With no extra JSON the body holds only the transition id.
            string jsonData = JsonConvert.SerializeObject(updateStatusJSON, Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });

            // convert whole json to jObject
            var jsonObj = JObject.Parse(jsonData);
            // merge two objects
            jsonObj.Merge(extraFields, new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Merge
            });

            // convert back merged jObject to json
            jsonData = jsonObj.ToString();

            await _jiraCloudService.UpdateStatus(issueKey, jsonData);
        }

        /// <summary>
        /// Change the status of an issue
        /// 
        /// API documentation:
        /// - [Change Transition](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issues/#api-rest-api-3-issue-issueidorkey-transitions-post)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <param name="transitionName">The transition value that will be applied to the issue, example Resolve Issue</param>
        /// <param name="extraFieldsJSON">String Json extra fields in body request</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public void UpdateStatus(string issueKey, string transitionName, string extraFieldsJSON = null)
        {
            Task task = Task.Run(async () => await UpdateStatusAsync(issueKey, transitionName, extraFieldsJSON));
            task.Wait();
        }

        /// <summary>
        /// Updates the value of the issue's assigned person
        /// 
        /// API documentation:
        /// - [Assignee](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issues/#api-rest-api-3-issue-issueidorkey-put)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <param name="displayNameAssignee">The display name of person that be assigned in issue</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public async Task UpdateAssignedUserAsync(string issueKey, string displayNameAssignee)
        {
            ValidateCanUpdateAssignedUser(issueKey);

            // An empty display name skips the lookup and leaves the Id null.
            string userIdAssignee = !String.IsNullOrEmpty(displayNameAssignee) ? await GetUserId(displayNameAssignee) : null;
            // The Identifier object is always created. With null values ignored, an empty display
            // name sends an assignee object that has no id.
            var updateAssignedUserJSON = new JiraRoot
            {
                Fields = new FieldsUpdateAssignedUser
                {
                    Assignee = new Identifier { Id = userIdAssignee }
                }
            };

            string jsonData = JsonConvert.SerializeObject(updateAssignedUserJSON, Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });

            await _jiraCloudService.UpdateIssue(issueKey, jsonData);
        }

        /// <summary>
        /// Updates the value of the issue's assigned person
        ///
        /// API documentation:
        /// - [Assignee](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issues/#api-rest-api-3-issue-issueidorkey-put)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <param name="displayNameAssignee">The display name of person that be assigned in issue</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public void UpdateAssignedUser(string issueKey, string displayNameAssignee)
        {
            Task task = Task.Run(async () => await UpdateAssignedUserAsync(issueKey, displayNameAssignee));
            task.Wait();
        }

        /// <summary>
        /// Deletes a issue
        /// 
        /// API documentation:
        /// - [Delete Issue](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issues/#api-rest-api-3-issue-issueidorkey-delete)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public async Task DeleteIssueAsync(string issueKey)
        {
            ValidateCanDeleteIssue(issueKey);
            await _jiraCloudService.DeleteIssue(issueKey);
        }

        /// <summary>
        /// Deletes a issue
        /// 
        /// API documentation:
        /// - [Delete Issue](https://developer.atlassian.com/cloud/jira/platform/rest/v3/api-group-issues/#api-rest-api-3-issue-issueidorkey-delete)
        /// </summary>
        /// <param name="issueKey">The key of the issue, example PROJ-123</param>
        /// <exception cref="FunctionalException">
        /// Thrown if a parameter is invalid, no resources are found or the email and API Token are incorrect.
        /// </exception>
        public void DeleteIssue(string issueKey)
        {
            Task task = Task.Run(async () => await DeleteIssueAsync(issueKey));
            task.Wait();
        }

        private void ValidateCanCreateMinimalIssue(CreateIssueDTO createIssueDTO)
        {
            // Only these three are required. IsNullOrEmpty lets whitespace-only values through.
            if (string.IsNullOrEmpty(createIssueDTO.ProjectName))
            {
                throw new FunctionalException(Resources.ParameterProjectNameShouldntBeEmpty);
            }

            if (string.IsNullOrEmpty(createIssueDTO.IssueTypeName))
            {
                throw new FunctionalException(Resources.ParameterIssueTypeNameShouldntBeEmpty);
            }

            if (string.IsNullOrEmpty(createIssueDTO.Summary))
            {
                throw new FunctionalException(Resources.ParameterSummaryShouldntBeEmpty);
            }
        }

        /// <summary>
        /// A null or empty input gives an empty object, so merging it changes nothing.
        /// </summary>
        private JObject ExtrafieldsParser(String extraFieldsJSON){
            JObject extraFields = new JObject();
            if (!string.IsNullOrEmpty(extraFieldsJSON))
            {
                try
                {
                    // parse the body string to json
                    extraFields = JObject.Parse(extraFieldsJSON);
                }
                catch (JsonException)
                {
                    // Any parse failure becomes a FunctionalException. This includes text that is
                    // valid JSON but not an object, such as an array.
                    throw new FunctionalException(Resources.InvalidJSON);
                }
            }
            return extraFields;
        }

        /// Validates the parameters for adding a comment to a Jira issue.
        /// <param name="issueKey">The key of the issue, such as PROJ-123.</param>
        /// <param name="comment">The comment to add to the issue.</param>
        /// <exception cref="FunctionalException">
        /// Thrown if either the issue key or the comment is empty.
        /// </exception>
        private void ValidateCanAddComment(string issueKey, string comment)
        {
            if (string.IsNullOrEmpty(issueKey))
            {
                throw new FunctionalException(Resources.ParameterIssueKeyShouldntBeEmpty);
            }

            // A whitespace-only comment passes this check.
            if (string.IsNullOrEmpty(comment))
            {
                throw new FunctionalException(Resources.ParameterCommentShouldntBeEmpty);
            }
        }
        ///<summary>
        /// Validates the parameters for updating the priority of a Jira issue.
        /// <param name="issueKey">The key of the issue to be updated. Example: PROJ-123</param>
        /// <param name="priorityName">The name of the priority to update the issue to. Example: "High"</param>
        /// <exception cref="FunctionalException">
        /// Thrown if the issue key or priority name is empty.
        /// </exception>
        ///</summary>
        private void ValidateCanUpdatePriority(string issueKey, string priorityName)
        {
            if (string.IsNullOrEmpty(issueKey))
            {
                throw new FunctionalException(Resources.ParameterIssueKeyShouldntBeEmpty);
            }

            if (string.IsNullOrEmpty(priorityName))
            {
                throw new FunctionalException(Resources.ParameterPriorityNameShouldntBeEmpty);
            }
        }

        ///<summary>
        /// Validates the parameters for updating the due date of a Jira issue.
        /// <param name="issueKey">The key of the issue to be updated. Example: PROJ-123</param>
        /// <exception cref="FunctionalException">
        /// Thrown if the issue key is empty.
        /// </exception>
        ///</summary>
        private void ValidateCanUpdateDueDate(string issueKey)
        {
            if (string.IsNullOrEmpty(issueKey))
            {
                throw new FunctionalException(Resources.ParameterIssueKeyShouldntBeEmpty);
            }
        }

        ///<summary>
        /// Validates the parameters for updating the assigned user of a Jira issue.
        /// <param name="issueKey">The key of the issue to be updated. Example: PROJ-123</param>
        /// <exception cref="FunctionalException">
        /// Thrown if the issue key is empty.
        /// </exception>
        ///</summary>
        private void ValidateCanUpdateAssignedUser(string issueKey)
        {
            if (string.IsNullOrEmpty(issueKey))
            {
                throw new FunctionalException(Resources.ParameterIssueKeyShouldntBeEmpty);
            }
        }

        ///<summary>
        /// Validates the parameters for deleting a Jira issue.
        /// <param name="issueKey">The key of the issue to be deleted. Example: PROJ-123</param>
        /// <exception cref="FunctionalException">
        /// Thrown if the issue key is empty.
        /// </exception>
        ///</summary>
        private void ValidateCanDeleteIssue(string issueKey)
        {
            if (string.IsNullOrEmpty(issueKey))
            {
                throw new FunctionalException(Resources.ParameterIssueKeyShouldntBeEmpty);
            }
        }

        /// <summary>
        /// Validates the input for updating the status of a Jira issue.
        /// </summary>
        /// <param name="issueKey">The key of the issue to update. Example: PROJ-123.</param>
        /// <param name="transitionName">The name of the transition to apply to the issue. Example: "Resolve Issue".</param>
        /// <exception cref="FunctionalException">
        /// Thrown if the issue key or transition name is invalid.
        /// </exception>
        private void ValidateCanUpdateStatus(string issueKey, string transitionName)
        {
            if (string.IsNullOrEmpty(issueKey))
            {
                throw new FunctionalException(Resources.ParameterIssueKeyShouldntBeEmpty);
            }

            // Only empty is rejected; whether the name exists is checked later against the issue's
            // transitions.
            if (string.IsNullOrEmpty(transitionName))
            {
                throw new FunctionalException(Resources.ParameterTransitionNameShouldntBeEmpty);
            }
        }
    }
}
