/*
 * Plain data shapes for JSON sent to and read from Jira, mapped by Newtonsoft.Json with a
 * camelCase naming strategy, so a property such as Summary is written and read as "summary". A
 * request body is built by putting one Fields class into JiraRoot.Fields, or a Transition into
 * TransitionRoot, and serializing the root. Response bodies are deserialized into the result
 * classes, and JiraErrorResponse holds failure details. The classes hold no logic and share no
 * state.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fennorix.Integrations.Atlassian.Jira
{
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraRoot
    {
       /// <summary>
       /// Typed as object so that any Fields class can sit under the "fields" key. Newtonsoft
       /// serializes it by its runtime type, so each request carries only that class's properties.
       /// </summary>
       public object Fields { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]

    public class FieldsCreateIssue
    {
        public string Summary { get; set; }
        /// <summary>
        /// Keeps the key all lowercase as "issuetype". Camel casing alone would write "issueType".
        /// </summary>
        [JsonProperty("issuetype")]
        public Identifier IssueType { get; set; }
        /// <summary>
        /// Project, assignee, reporter, priority and issue type all reuse Identifier, so each one
        /// is referenced by whatever Identifier carries.
        /// </summary>
        public Identifier Project { get; set; }
        /// <summary>
        /// The value stays a string, so its date format is exactly what the caller supplies.
        /// Nothing here converts it.
        /// </summary>
        [JsonProperty("duedate")]
        public string DueDate { get; set; }
        /// <summary>
        /// Serialized as a nested DocContent object. Comment.Body uses the same shape.
        /// </summary>
        public DocContent Description { get; set; }
        public Identifier Assignee { get; set; }
        public Identifier Reporter { get; set; }
        public Identifier Priority { get; set; }
        public List<Identifier> FixVersions { get; set; }
        /// <summary>
        /// Lists serialize as JSON arrays in their given order.
        /// </summary>
        public List<string> Labels { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class FieldsUpdateDueDate
    {
        /// <summary>
        /// Repeats the create mapping so that an update body sends only the due date.
        /// </summary>
        [JsonProperty("duedate")]
        public string DueDate { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class FieldsUpdateAssignedUser
    {
        public Identifier Assignee { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class FieldsUpdatePriority
    {
        public Identifier Priority { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class Comment
    {
        public DocContent Body { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraCreateIssueResponse
    {
        /// <summary>
        /// Only the key is read from a create response. Newtonsoft ignores the other JSON members
        /// by default.
        /// </summary>
        public string Key { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraSearchIssueTypeResult
    {
        public string Self { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string UntranslatedName { get; set; }
        public Scope Scope { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class Scope
    {
        public string Type { get; set; }
        public Project Project { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class Project
    {
        public string Id { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraErrorResponse
    {
        /// <summary>
        /// Holds general messages that are not tied to one field.
        /// </summary>
        public List<string> ErrorMessages { get; set; }
        /// <summary>
        /// The naming strategy leaves dictionary keys alone by default, so keys keep the casing
        /// they have in the JSON.
        /// </summary>
        public Dictionary<string, string> Errors { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraSearchPrioritiesResult
    {
        public JiraPriority[] Values { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraPriority
    {
        public string Self { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraSearchProjectIdWithIssueKeyResult
    {
        /// <summary>
        /// Reads only the nested project id. For example, {"fields":{"project":{"id":"10000"}}}
        /// gives Fields.Project.Id = "10000".
        /// </summary>
        public FieldsSearchProjectId Fields { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class FieldsSearchProjectId
    {
        public ProjectSearchProjectId Project { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class ProjectSearchProjectId
    {
        public string Id { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraSearchProjectsResult
    {
        public JiraProject[] Values { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraProject
    {
        public string Self { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraSearchTransitionsResult
    {
        /// <summary>
        /// An Id from this list is the value to put into Transition.Id when sending a
        /// TransitionRoot.
        /// </summary>
        public JiraTransition[] Transitions { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraTransition
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraVersion
    {
        public string Self { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class JiraUsersResult
    {
        public string DisplayName { get; set; }
        /// <summary>
        /// AccountId is read next to the display name, and it is the user reference returned here.
        /// </summary>
        public string AccountId { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class TransitionRoot
    {
        /// <summary>
        /// Serializes as {"transition":{"id":"..."}}.
        /// </summary>
        public Transition Transition { get; set; }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class Transition
    {
        public string Id { get; set; }
    }
}
