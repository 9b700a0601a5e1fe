using System;
using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Newtonsoft.Json.Linq;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The portal's flow and task operations over 018's FlowAction, StageAction, OperationAction
    /// and TaskAction: a step's responses, the flow at a step, a stage alert read, a thread run
    /// again or stepped back, a task's alert and notification sent again, a quick and an e-mail
    /// response.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public ActionResponse GetAction(ActionRequest req)
        {
            return TaskAction.GetAction(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetFlowDataWhenStep(FlowStepRequest req)
        {
            return FlowAction.GetFlowDataWhenStep(req);
        }

        /// <summary>
        /// The alert of the stage (FlowStageId) sent to the member (FlowStageToId), on the stage's
        /// expected time or out of it, as the alert's link names them.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public void SetStageAlertAsRead(JObject req)
        {
            StageAction.SetStageAlertAsRead(new FlowStageToRequest
            {
                FlowId = (Guid)req["FlowId"],
                StageId = (Guid)req["FlowStageId"],
                MemberId = (Guid)req["FlowStageToId"],
                IsExpectedTime = (bool?)req["IsOnTimeStageAlert"] ?? false
            });
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public void RetryThreadExecution(FlowThreadRequest req)
        {
            OperationAction.RetryThreadExecutionById(req.FlowId, req.ThreadId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Task StepBackThread(FlowThreadRequest req)
        {
            return OperationAction.StepBackThreadAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Task StepBackThreadsToStep(FlowStepRequest req)
        {
            return OperationAction.StepBackThreadsToStep(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Guid SendTaskAlert(TaskActionRequest req)
        {
            return TaskAction.SendTaskAlert(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public void ResendTaskNotification(TaskActionRequest req)
        {
            TaskAction.ResendTaskNotification(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Task QuickRespondTask(TaskMessage req)
        {
            return TaskAction.RespondAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public bool CheckFiredQuickResponseStatus(BackgroundResponseCompletedRequest req)
        {
            return TaskAction.CheckFiredQuickResponseStatus(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Task<RespondEmailTaskResponse> RespondEmailTask(RespondEmailTaskRequest req)
        {
            return TaskAction.RespondEmailTaskAsync(req);
        }
    }
}
