using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A BPMN flow's graph: its version's drawing and the flow's steps on it.
    /// </summary>
    public class BpmnGraphModel 
    {
        public Guid FlowId { get; set; }
        public Guid VersionId { get; set; }
        public string FlowCorrelativeId { get; set; }
        public List<FlowStepModel> FlowSteps { get; set; }
        public TemplateVersionRequestResponse TemplateVersion { get; set; }
        public string StepDetails { get; set; }
        public Dictionary<Guid, string> StepsCustomForms { get; set; }
        public List<Guid> StepsInError { get; set; }
    }
}
