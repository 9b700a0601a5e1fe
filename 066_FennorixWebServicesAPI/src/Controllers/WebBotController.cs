/*
 * Exposes bot job operations over Web API. Each action checks the incoming job and passes its ids
 * to a BotActions object built on the session manager. Transformer converts results between the
 * API types and the business-layer types. Reads use GET, updates use PUT, and completing or
 * aborting a job uses POST. Every action except the two list queries rejects a null job or one
 * whose BotId is Guid.Empty.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Http;
using Fennorix.BusinessLayer.Models.Flows;
using Fennorix.BusinessLayer.Models.Tasks;
using Fennorix.Mvc.Controllers;
using Fennorix.Web.ServicesAPI.Messages;
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.Web.Services.Mvc;
using Fennorix.Web.Services.Mvc.Utils;
using Fennorix.Web.Utils;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class WebBotController : FennorixApiController
    {
        /// <summary>
        /// This property is expression-bodied, so every access builds a new BotActions around the
        /// current session manager and nothing is cached between calls.
        /// </summary>
        protected BotActions BotActions => new BotActions(SessionManager);

        [HttpGet]
        public BotJob[] GetActiveJobs(Guid botId)
        {
            var bots = BotActions.GetActiveBotJobs(botId);
            return Transformer.TransformItem(bots).ToArray();
        }

        [HttpGet]
        public BotJob[] GetActiveJobsByFlow(Guid botId, Guid flowId)
        {
            var bots = BotActions.GetActiveBotJobsByFlow(botId, flowId);
            return Transformer.TransformItem(bots).ToArray();
        }

        [HttpGet]
        public BotJobMessage GetJob([FromUri]BotJob job)
        {
            // An empty BotId is treated like a missing job and also throws ArgumentNullException.
            if (job == null || job.BotId == Guid.Empty) throw new ArgumentNullException(nameof(job));

            var botJob = BotActions.GetBotJob(job.FlowId, job.FlowStepId, job.BotId);
            var botJobMessage = new BotJobMessage();

            Transformer.TransformItem(botJob, botJobMessage);

            return botJobMessage;
        }

        [HttpPut]
        public void UpdateJob(BotJobMessage job)
        {
            if (job == null || job.BotId.Equals(Guid.Empty)) throw new ArgumentNullException(nameof(job));

            // The target is the business-layer BotJobMessage, which is a different type from the
            // API BotJobMessage parameter. Transformer takes the API message as the source and
            // this new instance as the target.
            var botJob = new Fennorix.BusinessLayer.Messages.Flows.BotJobMessage();

            Transformer.TransformItem(job, botJob);

            BotActions.UpdateBotJob(botJob);
        }

        [HttpPost]
        public void CompleteJob(BotJobMessage job)
        {
            if (job == null || job.BotId.Equals(Guid.Empty)) throw new ArgumentNullException(nameof(job));

            var botJob = new Fennorix.BusinessLayer.Messages.Flows.BotJobMessage();

            Transformer.TransformItem(job, botJob);

            BotActions.CompleteBotJob(botJob);
        }

        /// <summary>
        /// Under Web API's default binding, the complex job parameter comes from the request body
        /// and the string message comes from the query string.
        /// </summary>
        [HttpPost]
        public void AbortJob(BotJob job, string message)
        {
            if (job == null || job.BotId.Equals(Guid.Empty)) throw new ArgumentNullException(nameof(job));

            BotActions.AbortBotJob(job.FlowId, job.FlowStepId, job.BotId, message);
        }

        [HttpGet]
        public byte[] GetAttachmentContent([FromUri]BotJob job, Guid attachId)
        {
            if (job == null || job.BotId.Equals(Guid.Empty)) throw new ArgumentNullException(nameof(job));

            return BotActions.GetBotJobAttachmentContent(job.FlowId, job.FlowStepId, job.BotId, attachId);
        }
    }
}
