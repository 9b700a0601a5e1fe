/*
 * Carries what a caller supplies to create a Jira issue, with project, type, priority and people
 * given by name, and any extra fields as a raw JSON string.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.Integrations.Atlassian.Jira
{
    public class CreateIssueDTO
    {
        public string ProjectName { get; set; }
        public string IssueTypeName { get; set; }
        public string Summary { get; set; }
        public string DisplayNameAssignee { get; set; }
        public string DisplayNameReporter { get; set; }
        public string Description { get; set; }
        public string PriorityName { get; set; }
        public string ExtraFieldsJSON { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue when no due date is given.
        /// </summary>
        public DateTime DueDate { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Both lists start empty rather than null.
        /// </summary>
        public List<string> FixVersionNames { get; set; } = new List<string>();
        public List<string> Labels { get; set; } = new List<string>();
    }
}
