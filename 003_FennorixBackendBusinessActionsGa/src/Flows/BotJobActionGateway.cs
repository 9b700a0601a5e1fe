using System;
using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Flows
{
    /// <summary>
    /// BotJob Action gateway
    /// </summary>
    public class BotJobActionGateway : BaseGateway
    {
        /// <summary>
        /// Class that contains methods to Update a Bot Job
        /// </summary>
        private BotJobAction BotJobAction
        {
            // A new BotJobAction is created on each access with the gateway's ActionId. Nothing is
            // cached between calls.
            get { return new BotJobAction(ActionId); }
        }

        /// <summary>
        /// Retrieves a bot job
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public BotJobMessage GetBotJob(BotJobRequestResponse req)
        {
            // The job is identified by three keys: flow, flow step and bot. A null req throws
            // here, before the action is reached.
            return BotJobAction.GetBotJobById(req.FlowId, req.FlowStepId, req.BotId);
        }

        /// <summary>
        /// Retrieves an active bot job
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<BotJobRequestResponse> GetActiveBotJobs(BotJobRequestResponse req)
        {
            // Only BotId is read. Any FlowId or FlowStepId on the request is ignored by this
            // lookup.
            return BotJobAction.GetActiveBotJobsById(req.BotId);
        }

        /// <summary>
        /// Retrieves an active bot job for a flow
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<BotJobRequestResponse> GetActiveBotJobsByFlow(BotJobRequestResponse req)
        {
            // Narrows the active jobs to one flow by passing FlowId together with BotId.
            return BotJobAction.GetActiveBotJobsByFlowById(req.FlowId, req.BotId);
        }

        /// <summary>
        /// Updates a bot job
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse UpdateBotJob(BotJobMessage req)
        {
            return BotJobAction.UpdateBotJob(req);
        }

        /// <summary>
        /// Completes a bot job
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse CompleteBotJob(BotJobMessage req)
        {
            // Completion and update both take the full job message. Abort, by contrast, takes only
            // the identifying request.
            return BotJobAction.CompleteBotJob(req);
        }

        /// <summary>
        /// Abort a Bot Job
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse AbortBotJob(BotJobRequestResponse req)
        {
            return BotJobAction.AbortBotJob(req);
        }
        /// <summary>
        /// Retrieves a bot job attachment content
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public byte[] GetBotJobAttachmentContent(BotJobAttachmentRequest req)
        {
            // Blocks on the asynchronous content read and returns the raw bytes. Errors surface as
            // the original exception, not an AggregateException.
            return BotJobAction.GetBotJobAttachmentContentById(req.FlowId, req.BotId, req.AttachId).GetAwaiter().GetResult();
        }
    }
}
