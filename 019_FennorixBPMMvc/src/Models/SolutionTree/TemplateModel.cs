using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A template of a package: its name, its BPMN graph and its roles, data and steps.
    /// </summary>
    public class TemplateModel : PackageBaseModel
    {
        public Guid PackageId { get; set; }

        public Guid ProductionVersionId { get; set; }

        public bool NotifyErrorFlows { get; set; }

        public List<TemplateVersionModel> Versions { get; set; } = new List<TemplateVersionModel>();

        public string BpmnXml { get; set; }

        public List<TemplateStageModel> Stages { get; set; } = new List<TemplateStageModel>();

        public Guid StageCalendarId { get; set; }

        public List<TemplateStepModel> Steps { get; set; } = new List<TemplateStepModel>();
    }
}
