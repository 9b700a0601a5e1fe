/*
 * Wraps bot-job operations: each method hands an operation name plus its identifiers or message to
 * the connector of the session manager passed to the base class. Reads return the connector's
 * typed reply, and the update, complete and abort calls return nothing.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Web.Mvc;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Services.Mvc
{
    public class BotActions : FennorixActions
    {
        public BotActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Only the bot id is sent, as the single member of an anonymous object.
        /// </summary>
        public List<BotJobRequestResponse> GetActiveBotJobs(Guid botId)
        {
            return SessionManager.Connector.Get<List<BotJobRequestResponse>>(
                "GetActiveBotJobs", new { botId });
        }

        public List<BotJobRequestResponse> GetActiveBotJobsByFlow(Guid botId, Guid flowId)
        {
            return SessionManager.Connector.Get<List<BotJobRequestResponse>>(
                "GetActiveBotJobsByFlow", new { botId, flowId });
        }

        /// <summary>
        /// The flow, step and bot ids together pick out the one job to return.
        /// </summary>
        public BotJobMessage GetBotJob(Guid flowId, Guid flowStepId, Guid botId)
        {
            return SessionManager.Connector.Get<BotJobMessage>(
                "GetBotJob", new { flowId, flowStepId, botId });
        }

        public void UpdateBotJob(BotJobMessage req)
        {
            SessionManager.Connector.Post("UpdateBotJob", req);
        }

        /// <summary>
        /// Like UpdateBotJob, this posts the whole message unchanged; only the operation name
        /// differs.
        /// </summary>
        public void CompleteBotJob(BotJobMessage req)
        {
            SessionManager.Connector.Post("CompleteBotJob", req);
        }

        /// <summary>
        /// Builds a request from the three ids, adds the abort text, and sends it with Put.
        /// </summary>
        public void AbortBotJob(Guid flowId, Guid stepId, Guid botId, string message)
        {
            var req = new BotJobRequestResponse(flowId, stepId, botId) { Message = message };
            SessionManager.Connector.Put("AbortBotJob", req);
        }

        public byte[] GetBotJobAttachmentContent(Guid flowId, Guid stepId, Guid botId, Guid attachId)
        {
	        // The attachment id travels with the job's three ids in one request object.
	        var req = new BotJobAttachmentRequest(flowId, stepId, botId, attachId);
	        return SessionManager.Connector.Get<byte[]>("GetBotJobAttachmentContent", req);
        }
    }
}
