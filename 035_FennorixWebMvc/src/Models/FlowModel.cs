using System;
using System.Collections.Generic;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A flow as the portal's forms show and post it: its template and version, name, description
    /// and data items.
    /// </summary>
    public class FlowModel
    {
        public Guid FlowId { get; set; }
        public Guid TemplateId { get; set; }
        public Guid VersionId { get; set; }
        public InteractionItemModel FlowCorrelativeId { get; set; } = new InteractionItemModel();
        public Guid FlowCurrentStageId { get; set; }
        public string FlowName { get; set; }
        public string FlowDescription { get; set; }
        public string TemplateName { get; set; }
        public string TemplateVersionName { get; set; }
        public List<DataItemModel> Data { get; set; } = new List<DataItemModel>();
        public CustomFormModel CustomForm { get; set; }
    }
}
