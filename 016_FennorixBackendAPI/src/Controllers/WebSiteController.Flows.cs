using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    public partial class WebSiteController
    {
        protected FlowAction FlowAction { get { return new FlowAction(ActionId); } }
        protected TaskAction TaskAction { get { return new TaskAction(ActionId); } }

        #region FlowAction

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetNewFlowRenderInfo(NewFlowRequest req)
        {
            return FlowAction.GetNewFlowRenderInfo(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [FlowValidationWithLicense(PackageOperation.Open, PackageRequestType.Primary, logLevel: 0, validateOnUserBasedLicensing: new LicenseItem[] { LicenseItem.ActiveFlows, LicenseItem.FlowOnlineAvailable })]
        public Task<FlowResponse> StartFlow(FlowMessage req)
        {
            return FlowAction.StartFlowAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetFlowInfo(FlowRequest req)
        {
            return FlowAction.GetFlowInfoById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetStartedFlowRenderInfo(FlowRequest req)
        {
            return FlowAction.GetStartedFlowRenderInfoById(req.FlowId);
        }

        #endregion

        #region TaskAction

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public TaskMessage GetTaskRenderInfo(TaskRequest req)
        {
            return TaskAction.GetTaskRenderInfo(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Task Respond(TaskMessage req)
        {
            return TaskAction.RespondAsync(req);
        }

        #endregion
    }
}
