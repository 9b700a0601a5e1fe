using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Steps.Configuration;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A bot of a template: a task a program runs as its executor, with its code components, its
    /// parameters, what it may see of the flow (no scope: nothing), how it is told of a job and how
    /// long a job may wait.
    /// </summary>
    public class BotModel : ITemplateItemModel
    {
        public Guid Id { get; set; }
        public Guid ContainerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsReadOnly { get; set; }
        public List<string> Components { get; set; } = new List<string>();
        public bool IgnoreDebugInfo { get; set; }
        public Guid ExecutableBy { get; set; }
        public List<TemplateIntegrationParameterModel> Parameters { get; set; } = new List<TemplateIntegrationParameterModel>();
        public TemplateInteractionScopeModel Scope { get; set; }
        public BotNotificationMessage Notification { get; set; }
        public TimeInfo Timeout { get; set; }

        public TemplateItemType ItemType => TemplateItemType.Bot;
    }
}
