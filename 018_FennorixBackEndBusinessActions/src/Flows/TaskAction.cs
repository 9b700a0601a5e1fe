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
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// The tasks of the flows: the assignments of their user steps, read and responded.
    /// </summary>
    public class TaskAction : FlowActionBase
    {
        public TaskAction()
        {
        }

        public TaskAction(Guid actionId) : base(actionId)
        {
        }

        public TaskMessage GetTask(TaskRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                FlowStep step = flow.Steps.Find(s => s.Id == req.FlowStepId);
                FlowStepTo stepTo = GetStepTo(req.FlowStepToId, context);
                if (step == null || stepTo.FlowStepId != step.Id)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                var message = new TaskMessage
                {
                    FlowId = flow.Id,
                    FlowStepId = step.Id,
                    FlowStepToId = stepTo.FlowStepToId,
                    ResponseKey = stepTo.ResponseKey,
                    Progress = stepTo.Progress,
                    TaskName = step.Name,
                    TaskDescription = step.Description,
                    FlowCorrelativeId = flow.CorrelativeId,
                    FlowName = flow.Name,
                    FlowDescription = flow.Description,
                    TemplateId = flow.TemplateVersion.TemplateId,
                    VersionId = flow.TemplateVersionId,
                    TemplateVersionName = flow.TemplateVersion.Name
                };
                message.Data.AddRange(FlowAction.ToDataMessages(flow));
                return message;
            }
        }

        /// <summary>
        /// The open tasks of the operation's user.
        /// </summary>
        public List<FlowStepToMessage> GetPendingTasks()
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                return DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).GetPendingByUser(UserId, context)
                    .Select(to => new FlowStepToMessage { FlowStepToId = to.FlowStepToId, UserId = to.UserId, Status = to.Status, Progress = to.Progress, ResponseKey = to.ResponseKey, Comments = to.Comments })
                    .ToList();
            }
        }

        /// <summary>
        /// Records the response of a task with the data it carries, and runs the flow's thread
        /// that waits on the task's step. A flow that is not active refuses responses.
        /// </summary>
        public Task RespondAsync(TaskMessage req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                if (flow.Status != FlowStatus.Active)
                    throw new FunctionalException(Resources.InvalidFlowStatus);
                FlowStepTo stepTo = GetStepTo(req.FlowStepToId, context);
                if (stepTo.FlowId != flow.Id || stepTo.FlowStepId != req.FlowStepId || stepTo.ResponseKey != null)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);

                stepTo.ResponseKey = req.ResponseKey;
                stepTo.Comments = req.FlowComment;
                stepTo.Progress = 100;
                stepTo.Status = StepToStatus.ResponseSent;
                DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).UpdateResponse(stepTo, context);

                FlowAction.ApplyData(flow, req.Data);
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).SaveFlowData(flow, context);

                FlowThread waiting = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetActiveThreads(flow, context)
                    .FirstOrDefault(t => t.CurrentStepId == req.FlowStepId);
                if (waiting != null)
                    DataAdapterFactory.Instance.GetEngineDataAdapter(TenantId).WriteThreadToProcessRequest(flow.Id, waiting.Id, TimeSpan.Zero, context);
                context.Commit();
            }
            return Task.FromResult(0);
        }

        private FlowStepTo GetStepTo(Guid flowStepToId, DataAccessContext context)
        {
            var stepTo = new FlowStepTo { FlowStepToId = flowStepToId };
            DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).Fill(stepTo, context);
            return stepTo;
        }
    }
}
