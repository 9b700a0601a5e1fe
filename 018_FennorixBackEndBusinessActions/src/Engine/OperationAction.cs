using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Engine
{
    /// <summary>
    /// The operations an administrator runs on a flow: pause, resume, finalize, delete, and its
    /// waiting steps.
    /// </summary>
    public class OperationAction : FlowActionBase
    {
        public OperationAction()
        {
        }

        public OperationAction(Guid actionId) : base(actionId)
        {
        }

        public void PauseFlowById(Guid flowId)
        {
            ChangeStatus(flowId, FlowStatus.Active, FlowStatus.Paused, Resources.FlowCannotBePaused);
        }

        /// <summary>
        /// Resumes a paused flow; its waiting threads are evaluated again.
        /// </summary>
        public void ResumeFlowById(Guid flowId)
        {
            Flow flow = ChangeStatus(flowId, FlowStatus.Paused, FlowStatus.Active, Resources.FlowCannotBeResumend);
            using (var context = new DataAccessContext())
            {
                foreach (FlowThread thread in DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetActiveThreads(flow, context))
                    DataAdapterFactory.Instance.GetEngineDataAdapter(TenantId).WriteThreadToProcessRequest(flow.Id, thread.Id, TimeSpan.Zero, context);
            }
        }

        public void FinalizeFlowById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                var flow = new Flow { Id = flowId };
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).Fill(flow, context);
                if (flow.Status == FlowStatus.Finalized || flow.Status == FlowStatus.AdminFinalized)
                    throw new FunctionalException(Resources.FlowCannotBeFinalized);
                var threads = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId);
                foreach (FlowThread thread in threads.GetActiveThreads(flow, context))
                {
                    thread.ThreadStatus = ThreadStatus.Finalized;
                    threads.Update(thread, context);
                }
                flow.Status = FlowStatus.AdminFinalized;
                flow.TimeFinished = TimestampFactory.Instance.UTCNow;
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).UpdateStatus(flow, context);
                context.Commit();
            }
        }

        public void DeleteFlow(FlowRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).Drop(new Flow { Id = req.FlowId }, context);
            }
        }

        /// <summary>
        /// The steps the flow's threads wait on, with their assignees.
        /// </summary>
        public List<FlowStepMessage> GetFlowWaitingStepsByFlowId(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, flowId, context);
                var stepTos = DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId);
                return DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetActiveThreads(flow, context)
                    .Where(t => t.ThreadStatus == ThreadStatus.Wait && t.CurrentStepId.HasValue)
                    .Select(t => flow.Steps.Find(s => s.Id == t.CurrentStepId.Value))
                    .Where(s => s != null)
                    .Select(s => FlowAction.ToMessage(s, stepTos.GetByFlowStep(s.Id, context)))
                    .ToList();
            }
        }

        private Flow ChangeStatus(Guid flowId, FlowStatus from, FlowStatus to, string refusal)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var flow = new Flow { Id = flowId };
                var flows = DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId);
                flows.Fill(flow, context);
                if (flow.Status != from)
                    throw new FunctionalException(refusal);
                flow.Status = to;
                flows.UpdateStatus(flow, context);
                return flow;
            }
        }
    }
}
