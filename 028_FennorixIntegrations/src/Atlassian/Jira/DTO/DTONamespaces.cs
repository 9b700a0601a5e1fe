// JiraCloud names these DTO namespaces in its usings; the Jira DTO classes stand in
// Fennorix.Integrations.Atlassian.Jira (Jira.cs), so the namespaces are declared empty.
namespace Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Input.Comment { }
namespace Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Input.CreateIssue { }
namespace Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Input.Transition { }
namespace Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Input.UpdatePriority { }
namespace Fennorix.Integrations.Atlassian.Jira.DTO.JSON.Output { }
