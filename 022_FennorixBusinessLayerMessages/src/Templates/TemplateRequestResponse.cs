using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A template with its content and its versions (as SubItems).
    /// </summary>
    [Serializable]
    public class TemplateRequestResponse : PackageRequestResponse
    {
        public Guid ProductionVersionId { get; set; }

        public bool NotifyErrorFlows { get; set; }

        public bool IsBpmn { get; set; }

        public Guid StageCalendarId { get; set; }

        public bool IsAIGenerated { get; set; }

        public List<TemplateStageMessage> Stages { get; set; } = new List<TemplateStageMessage>();
    }
}
