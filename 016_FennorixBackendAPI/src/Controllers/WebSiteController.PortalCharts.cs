using System.Collections.Generic;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Statistics;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Lists;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The portal's charts of the lists other than the flows overview (035's ChartActions picks the
    /// operation by the chart's list) and a flow's tracking by stage, over 018's ChartAction and
    /// StatisticsAction; the chart requests are gated as GetTemplateProductionVersionChart is.
    /// </summary>
    public partial class WebSiteController
    {
        /// <summary>
        /// Each chart call carries the GetTemplateDiffData package gate on top of the session. The
        /// stage tracking call below carries only the session.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.GetTemplateDiffData)]
        public List<ChartResponse> GetFlowChart(ChartRequest req)
        {
            return ChartAction.GetFlowChart(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.GetTemplateDiffData)]
        public List<ChartResponse> GetMyCurrentFlowTaskChart(ChartRequest req)
        {
            return ChartAction.GetMyCurrentFlowTaskChart(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.GetTemplateDiffData)]
        public List<ChartResponse> GetMyFlowNotificationChart(ChartRequest req)
        {
            return ChartAction.GetMyFlowNotificationChart(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.GetTemplateDiffData)]
        public List<ChartResponse> GetMyFlowActionChart(ChartRequest req)
        {
            return ChartAction.GetMyFlowActionChart(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.GetTemplateDiffData)]
        public List<ChartResponse> GetFlowActionToChart(ChartRequest req)
        {
            return ChartAction.GetFlowActionToChart(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.GetTemplateDiffData)]
        public List<ChartResponse> GetFlowTaskToChart(ChartRequest req)
        {
            return ChartAction.GetFlowTaskToChart(req);
        }

        /// <summary>
        /// Answers a list of stage tracking entries, whereas GetFlowTracking answers a single
        /// StageTrackingResponse for one flow.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public List<StageTrackingResponse> GetFlowTrackingByStage(FlowRequest req)
        {
            // An empty body leaves req null, and reading FlowId then throws.
            return StatisticsAction.GetFlowTrackingByStageByFlowId(req.FlowId);
        }
    }
}
