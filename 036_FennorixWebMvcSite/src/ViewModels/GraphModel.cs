using System;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A flow's graph as an image with its steps' areas.
    /// </summary>
    public class GraphModel 
    {
        public Guid FlowId { get; set; }
        public Guid VersionId { get; set; }
        public string FlowCorrelativeId { get; set; }
        public string UrlImage { get; set; }
        public string StepDetails { get; set; }
        public string MapAreas { get; set; }
    }
}
