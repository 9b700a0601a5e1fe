using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A template of a package: its name, its BPMN graph and its roles, data and steps.
    /// </summary>
    public class TemplateModel
    {
        public Guid Id { get; set; }

        public Guid PackageId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string BpmnXml { get; set; }

        public List<TemplateRoleModel> Roles { get; set; } = new List<TemplateRoleModel>();

        public List<TemplateDataModel> Data { get; set; } = new List<TemplateDataModel>();

        public List<TemplateStepModel> Steps { get; set; } = new List<TemplateStepModel>();
    }
}
