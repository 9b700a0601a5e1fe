using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.Backend.API.Controllers
{
    public partial class WebSiteController
    {
        /// <summary>
        /// Each read builds a new action bound to ActionId, so no action instance is shared between
        /// calls. TaskAction and OperationAction below work the same way.
        /// </summary>
        protected FlowAction FlowAction { get { return new FlowAction(ActionId); } }
        protected TaskAction TaskAction { get { return new TaskAction(ActionId); } }
        protected OperationAction OperationAction { get { return new OperationAction(ActionId); } }

        #region FlowAction

        /// <summary>
        /// Reads here are PUTs rather than GETs so that the request object can travel in the body.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetNewFlowRenderInfo(NewFlowRequest req)
        {
            return FlowAction.GetNewFlowRenderInfo(req);
        }

        /// <summary>
        /// Starting a flow is the only call in this file that also validates licensing: the Open
        /// operation on the primary package and, under user-based licensing, the ActiveFlows and
        /// FlowOnlineAvailable items, all before StartFlowAsync runs.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [FlowValidationWithLicense(PackageOperation.Open, PackageRequestType.Primary, logLevel: 0, validateOnUserBasedLicensing: new LicenseItem[] { LicenseItem.ActiveFlows, LicenseItem.FlowOnlineAvailable })]
        public Task<FlowResponse> StartFlow(FlowMessage req)
        {
            // The task is returned unawaited. Web API awaits it and sends its FlowResponse, and a
            // fault in it becomes the call's error.
            return FlowAction.StartFlowAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetFlowInfo(FlowRequest req)
        {
            // An empty body leaves req null, so reading FlowId throws before any action is called.
            // The other FlowRequest reads behave the same.
            return FlowAction.GetFlowInfoById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetStartedFlowRenderInfo(FlowRequest req)
        {
            return FlowAction.GetStartedFlowRenderInfoById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetFlowRenderInfo(FlowRequest req)
        {
            return FlowAction.GetFlowRenderInfoById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetEditFlowRenderInfo(FlowRequest req)
        {
            return FlowAction.GetEditFlowRenderInfoById(req.FlowId);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Task EditFlow(FlowMessage req)
        {
            return FlowAction.EditFlowAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public List<FlowStepMessage> GetFlowSteps(FlowStepsRequest req)
        {
            return FlowAction.GetFlowSteps(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowStepMessage GetFlowStep(FlowStepRequest req)
        {
            return FlowAction.GetFlowStepById(req.StepId, req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public List<FlowStepMessage> GetFlowStepHistory(FlowStepRequest req)
        {
            return FlowAction.GetFlowStepHistoryById(req.StepId, req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public List<FlowThreadMessage> GetFlowThreads(FlowRequest req)
        {
            return FlowAction.GetFlowThreadsById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public List<DataMessage> GetFlowData(FlowRequest req)
        {
            return FlowAction.GetFlowDataById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public List<RoleMessage> GetFlowRoles(FlowRequest req)
        {
            return FlowAction.GetFlowRolesById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowLogResponse GetFlowLog(FlowRequest req)
        {
            return FlowAction.GetFlowLogById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public List<AttachmentMessageBase> GetFlowAttachmentsWithVersions(FlowRequest req)
        {
            return FlowAction.GetFlowAttachmentsWithVersionsById(req.FlowId);
        }

        #endregion

        #region OperationAction

        /// <summary>
        /// The operations return nothing, so a successful call answers with no content.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public void PauseFlow(FlowRequest req)
        {
            OperationAction.PauseFlowById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public void ResumeFlow(FlowRequest req)
        {
            OperationAction.ResumeFlowById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public void FinalizeFlow(FlowRequest req)
        {
            OperationAction.FinalizeFlowById(req.FlowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public void DeleteFlow(FlowRequest req)
        {
            // Unlike pause, resume and finalize, deletion hands the whole request to the action,
            // not just FlowId.
            OperationAction.DeleteFlow(req);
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

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Guid SendTaskReminder(TaskActionRequest req)
        {
            return TaskAction.SendTaskReminder(req);
        }

        /// <summary>
        /// Named in full because Fennorix.BusinessLayer.Messages.Engine is not imported in this
        /// file.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public Guid DelegateTask(Fennorix.BusinessLayer.Messages.Engine.DelegationRequest req)
        {
            return TaskAction.DelegateTask(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public VoidResponse AssignTask(TaskActionRequest req)
        {
            return TaskAction.AssignTask(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public VoidResponse CheckOutTask(WorkQueueTaskRequest req)
        {
            return TaskAction.CheckOutTask(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public VoidResponse CheckInTask(WorkQueueTaskRequest req)
        {
            return TaskAction.CheckInTask(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public VoidResponse FileTask(TaskRequest req)
        {
            return TaskAction.FileTask(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public VoidResponse RestoreTask(TaskRequest req)
        {
            return TaskAction.RestoreTask(req);
        }

        #endregion
    }
}
