using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.Backend.BusinessActionsGateway.Flows
{
    /// <summary>
    /// Flow Action gateway
    /// </summary>
    public class FlowActionGateway : BaseGateway
    {
        /// <summary>
        /// Class that contains methods to get Flow Actions info
        /// </summary>
        private FlowAction FlowAction
        {
            // A new FlowAction is created on each access with the current ActionId. Each call
            // below therefore starts from a fresh instance.
            get { return new FlowAction(ActionId); }
        }

        /// <summary>
        /// Returns a new flow for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowMessage GetNewFlow(NewFlowRequest req)
        {
            // Builds a flow message for a template before it is started. StartFlow is the call
            // that actually creates the instance.
            return FlowAction.GetNewFlow(req);
        }

        /// <summary>
        /// Returns a list of flow threads info
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<FlowThreadMessage> GetFlowThreads(FlowRequest req)
        {
            return FlowAction.GetFlowThreadsById(req.FlowId);
        }

        /// <summary>
        /// Starts a new Flow
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowResponse StartFlow(FlowMessage req)
        {
            // Blocks until the asynchronous start completes. The original exception is rethrown
            // unwrapped.
            return FlowAction.StartFlowAsync(req).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Returns an flow for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowMessage GetFlowInfo(FlowRequest req)
        {
            // Only FlowId is read from the request. A null req throws a NullReferenceException in
            // this method.
            return FlowAction.GetFlowInfoById(req.FlowId);
        }

        /// <summary>
        /// Returns Flow Data
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<DataMessage> GetFlowData(FlowRequest req)
        {
            return FlowAction.GetFlowDataById(req.FlowId);
        }

        /// <summary>
        /// Returns the Flow Render Info
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowMessage GetNewFlowRenderInfo(NewFlowRequest req)
        {
            // Render info for a flow not yet started takes the NewFlowRequest whole. The started
            // and edit variants below are keyed only by FlowId.
            return FlowAction.GetNewFlowRenderInfo(req);
        }

        /// <summary>
        /// Returns an Flow Render Info for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowMessage GetFlowRenderInfo(FlowRequest req)
        {
            return FlowAction.GetFlowRenderInfoById(req.FlowId);
        }

        /// <summary>
        /// Returns an started Flow Render Info for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowMessage GetStartedFlowRenderInfo(FlowRequest req)
        {
            return FlowAction.GetStartedFlowRenderInfoById(req.FlowId);
        }

        /// <summary>
        /// Returns an ready to edit Flow Render Info for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowMessage GetEditFlowRenderInfo(FlowRequest req)
        {
            return FlowAction.GetEditFlowRenderInfoById(req.FlowId);
        }

        /// <summary>
        /// Edits a Flow
        /// </summary>
        /// <param name="req"></param>
        public void EditFlow(FlowMessage req)
        {
            // Blocks on the asynchronous edit. Nothing is returned, so failure is reported only by
            // the exception it throws.
            FlowAction.EditFlowAsync(req).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Returns a Flow message given a flowstep
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowMessage GetFlowDataWhenStep(FlowStepRequest req)
        {
            return FlowAction.GetFlowDataWhenStep(req);
        }

        /// <summary>
        /// Returns an Stage message
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowStageMessage GetFlowStage(FlowStageRequest req)
        {
            // A stage is identified by the pair FlowId and StageId.
            return FlowAction.GetFlowStageById(req.FlowId, req.StageId);
        }

        /// <summary>
        /// Returns a list of FlowStage for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<FlowStageMessage> GetFlowStages(FlowRequest req)
        {
            return FlowAction.GetFlowStagesById(req.FlowId);
        }

        /// <summary>
        /// Returns a list of FlowSteps for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<FlowStepMessage> GetFlowSteps(FlowStepsRequest req)
        {
            // The request passes through whole, so its filters are applied by the action.
            return FlowAction.GetFlowSteps(req);
        }

        /// <summary>
        /// Returns an individual flowstep message
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowStepMessage GetFlowStep(FlowStepRequest req)
        {
            // The argument order here is StepId first, then FlowId, which is the reverse of the
            // request's naming order. The same order is used for the history call below.
            return FlowAction.GetFlowStepById(req.StepId, req.FlowId);
        }

        /// <summary>
        /// Returns a list of flowstep history messages
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<FlowStepMessage> GetFlowStepHistory(FlowStepRequest req)
        {
            return FlowAction.GetFlowStepHistoryById(req.StepId, req.FlowId);
        }

        /// <summary>
        /// Returns a list of flow comments for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<FlowCommentMessage> GetFlowComments(FlowRequest req)
        {
            return FlowAction.GetFlowCommentsById(req.FlowId);
        }

        /// <summary>
        /// Returns a list of attachment info with versions
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<AttachmentMessageBase> GetFlowAttachmentsWithVersions(FlowRequest req)
        {
            return FlowAction.GetFlowAttachmentsWithVersionsById(req.FlowId);
        }

        /// <summary>
        /// Returns boolean that determines if the given attachment already exists
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public bool ExistsFlowAttachment(AttachmentRequest req)
        {
            // Existence is checked by attachment Name within the flow, not by AttachId.
            return FlowAction.ExistsFlowAttachmentById(req.FlowId, req.Name);
        }

        /// <summary>
        /// Returns a list of roles for a flow
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<RoleMessage> GetFlowRoles(FlowRequest req)
        {
            return FlowAction.GetFlowRolesById(req.FlowId);
        }

        /// <summary>
        /// Returns a flow log
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowLogResponse GetFlowLog(FlowRequest req)
        {
            // The log is fetched by FlowId alone.
            return FlowAction.GetFlowLogById(req.FlowId);
        }
    }
}
