using System;
using System.Collections.Generic;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A flow step's details: the step, its history, its addressees' and actions' tables, and the
    /// flow's data when the step ran.
    /// </summary>
    public class FlowStepDetailsModel
    {
        public Guid FlowId { get; set; }
        public Guid? TemplateId { get; set; }
        public Guid? TemplateVersionId { get; set; }
        public bool? UseEmptyLayout { get; set; }
        public FlowStepModel FlowStep { get; set; }
        public List<FlowStepModel> FlowStepHistory { get; set; }
        public string FlowStepsToTable { get; set; }
        public string FlowStepActionsTable { get; set; }
        public FlowModel ItemModel { get; set; }
    }
}
