using System;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A flow graph or step page as its links ask for it (the names are the query string's).
    /// </summary>
    public class DisplayGraphRequest
    {
        public Guid flowId { get; set; }
        public string flowCorrelativeId { get; set; }
        public Guid? templateId { get; set; }
        public Guid? templateVersionId { get; set; }
        public Guid? templateStepId { get; set; }
        public Guid? stepId { get; set; }
        public string stepName { get; set; }
        public Guid? parentFlowStepId { get; set; }
        public bool filterByParentStepId { get; set; }
        public Guid? containerStepId { get; set; }
        public Guid? workletId { get; set; }
        public bool? useEmptyLayout { get; set; }
    }
}
