using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// The jobs bots run for flow steps: a bot reads its active jobs and their flow data, writes
    /// data back, and completes or aborts a job; completing runs the flow on.
    /// </summary>
    public class BotJobAction : FlowActionBase
    {
        /// <summary>
        /// The parameterless constructor and the one taking an action id both only pass on to the
        /// base action.
        /// </summary>
        public BotJobAction()
        {
        }

        public BotJobAction(Guid actionId) : base(actionId)
        {
        }

        /// <summary>
        /// Reads a job whatever its status, so finished jobs can be read too. A missing job is
        /// reported by the step id. The message carries all of the flow's data, not only the
        /// step's.
        /// </summary>
        public BotJobMessage GetBotJobById(Guid flowId, Guid flowStepId, Guid botId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var job = DataAdapterFactory.Instance.GetBotJobDataAdapter(TenantId).Get(flowId, flowStepId, botId, context);
                if (job == null)
                    throw new ObjectNotFoundException(flowStepId.ToString());
                Flow flow = EngineAction.LoadFlow(TenantId, flowId, context);
                var message = new BotJobMessage { FlowId = flowId, FlowStepId = flowStepId, BotId = botId, Status = job.Item4, Message = job.Item5 };
                message.Data.AddRange(FlowAction.ToDataMessages(flow));
                return message;
            }
        }

        /// <summary>
        /// Active jobs of the bot across all its flows (no flow filter).
        /// </summary>
        public List<BotJobRequestResponse> GetActiveBotJobsById(Guid botId)
        {
            return GetActive(botId, null);
        }

        public List<BotJobRequestResponse> GetActiveBotJobsByFlowById(Guid flowId, Guid botId)
        {
            return GetActive(botId, flowId);
        }

        /// <summary>
        /// Writes the job's data to the flow; the job is running.
        /// </summary>
        public VoidResponse UpdateBotJob(BotJobMessage req)
        {
            Save(req, BotJobStatus.Executing, false);
            return new VoidResponse();
        }

        /// <summary>
        /// Writes the job's data to the flow, marks the job executed and runs the flow's thread on.
        /// </summary>
        public VoidResponse CompleteBotJob(BotJobMessage req)
        {
            Save(req, BotJobStatus.Executed, true);
            return new VoidResponse();
        }

        /// <summary>
        /// Marks the job Failed and still queues the thread waiting on the step, so the flow moves
        /// on instead of waiting on a job that will not finish. Status and queueing commit
        /// together.
        /// </summary>
        public VoidResponse AbortBotJob(BotJobRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                RequireJob(req.FlowId, req.FlowStepId, req.BotId, context);
                DataAdapterFactory.Instance.GetBotJobDataAdapter(TenantId).UpdateStatus(req.FlowId, req.FlowStepId, req.BotId, BotJobStatus.Failed, req.Message, context);
                QueueWaitingThread(req.FlowId, req.FlowStepId, context);
                context.Commit();
            }
            return new VoidResponse();
        }

        /// <summary>
        /// A bot may read an attachment only while it has an active job on that flow. An attachment
        /// id of another flow is reported as not found rather than served.
        /// </summary>
        public Task<byte[]> GetBotJobAttachmentContentById(Guid flowId, Guid botId, Guid attachId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                if (!DataAdapterFactory.Instance.GetBotJobDataAdapter(TenantId).GetActive(botId, flowId, context).Any())
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                var attachment = new FlowAttachment { Id = attachId };
                var attachments = DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(TenantId);
                attachments.Fill(attachment, context);
                if (attachment.Flow.Id != flowId)
                    throw new ObjectNotFoundException(attachId.ToString());
                // The content is read synchronously inside the context's lifetime, so the returned
                // task is already complete.
                attachments.FillContentAsync(attachment, context).GetAwaiter().GetResult();
                return Task.FromResult(attachment.Content);
            }
        }

        private List<BotJobRequestResponse> GetActive(Guid botId, Guid? flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                return DataAdapterFactory.Instance.GetBotJobDataAdapter(TenantId).GetActive(botId, flowId, context)
                    .Select(j => new BotJobRequestResponse { FlowId = j.Item1, FlowStepId = j.Item2, BotId = j.Item3, Status = j.Item4, Message = j.Item5 }).ToList();
            }
        }

        /// <summary>
        /// One transaction: the job is checked first, then the data is written, then the status,
        /// then the thread is queued when runOn is set. A failure at any step leaves data, status
        /// and queue as they were.
        /// </summary>
        private void Save(BotJobMessage req, BotJobStatus status, bool runOn)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                RequireJob(req.FlowId, req.FlowStepId, req.BotId, context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                // Values replace those stored for each data item the message names; items it omits
                // keep their values.
                FlowAction.ApplyData(flow, req.Data);
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).SaveFlowData(flow, context);
                DataAdapterFactory.Instance.GetBotJobDataAdapter(TenantId).UpdateStatus(req.FlowId, req.FlowStepId, req.BotId, status, req.Message, context);
                if (runOn)
                    QueueWaitingThread(req.FlowId, req.FlowStepId, context);
                context.Commit();
            }
        }

        /// <summary>
        /// A job already Executed or Failed counts as missing, so a job cannot be updated,
        /// completed or aborted again once finished. The same message covers both cases.
        /// </summary>
        private void RequireJob(Guid flowId, Guid flowStepId, Guid botId, DataAccessContext context)
        {
            var job = DataAdapterFactory.Instance.GetBotJobDataAdapter(TenantId).Get(flowId, flowStepId, botId, context);
            if (job == null || job.Item4 == BotJobStatus.Executed || job.Item4 == BotJobStatus.Failed)
                throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
        }

        /// <summary>
        /// Only the active thread currently at this step is queued, with no delay. Where none is,
        /// nothing is queued. Where several are, only the first is.
        /// </summary>
        private void QueueWaitingThread(Guid flowId, Guid flowStepId, DataAccessContext context)
        {
            FlowThread waiting = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetActiveThreads(new Flow { Id = flowId }, context)
                .FirstOrDefault(t => t.CurrentStepId == flowStepId);
            if (waiting != null)
                DataAdapterFactory.Instance.GetEngineDataAdapter(TenantId).WriteThreadToProcessRequest(flowId, waiting.Id, TimeSpan.Zero, context);
        }
    }
}
