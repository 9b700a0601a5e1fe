using System;
using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A step of a flow: its template step, its times, its addressees (the tasks) and the actions
    /// it fired.
    /// </summary>
    public class FlowStepModel
    {
        public Guid Id { get => FlowStepId; set => FlowStepId = value; }
        public Guid FlowStepId { get; set; }
        public Guid ParentFlowStepId { get; set; }
        public string FlowStepName { get; set; }
        public string FlowStepDescription { get; set; }
        public string Subject { get; set; }
        public DateTime TimeStarted { get; set; }
        public DateTime? TimeEnded { get; set; }
        public TemplateStepModel TemplateStep { get; set; } = new TemplateStepModel();
        public List<FlowStepToModel> FlowStepTos { get; set; } = new List<FlowStepToModel>();
        public List<FlowStepActionModel> FlowStepActions { get; set; } = new List<FlowStepActionModel>();
        public List<Qframework.Web.Mvc.Models.SimpleSecurityMemberModel> AlternativeAddressees { get; set; } = new List<Qframework.Web.Mvc.Models.SimpleSecurityMemberModel>();
    }
}
