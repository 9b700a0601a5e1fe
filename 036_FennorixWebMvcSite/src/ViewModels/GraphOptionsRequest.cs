using System;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A graph image as its pages ask for it (the names are the query string's).
    /// </summary>
    public class GraphOptionsRequest
    {
        public ImageRequestType requestType { get; set; }
        public Guid? stepClassId { get; set; }
        public Guid? templateId { get; set; }
        public Guid? templateVersionId { get; set; }
        public Guid? templateStepId { get; set; }
        public Guid? workletId { get; set; }
        public Guid? containerStepId { get; set; }
        public Guid? flowId { get; set; }
        public Guid? parentFlowStepId { get; set; }
        public Guid? stepId { get; set; }
        public bool filterByParentStepId { get; set; }
        public int flowStepIndex { get; set; }

        /// <summary>
        /// The image type, step class and version under the names the flow pages' links give them.
        /// </summary>
        public ImageRequestType flowImageType { get { return requestType; } set { requestType = value; } }

        public Guid? classId { get { return stepClassId; } set { stepClassId = value; } }

        public Guid? versionId { get { return templateVersionId; } set { templateVersionId = value; } }
    }
}
