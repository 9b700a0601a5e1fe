using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A step of a template version: its class and the step it stands in.
    /// </summary>
    public class TemplateStepModel
    {
        public Guid Id { get => TemplateStepId; set => TemplateStepId = value; }
        public Guid TemplateStepId { get; set; }
        public Guid TemplateStepClassId { get; set; }
        public Guid ParentTemplateStepId { get; set; }
        public string Name { get; set; }
    }
}
