using System;
using Fennorix.BusinessLayer.Flows;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;

namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// Moves a flow from stage to stage as its events run. An empty stage id leaves the stage
    /// as it is.
    /// </summary>
    public static class StageHelper
    {
        public static void UpdateCurrentStage(FlowThread thread, Guid stageId, Guid tenantId, DataAccessContext readContext, DataAccessContext writeContext)
        {
            UpdateCurrentStage(thread, stageId, false, tenantId, readContext, writeContext);
        }

        /// <summary>
        /// Opens the stage given; with none given and resumePreviousStage set, opens again the
        /// stage the flow was in before its current one.
        /// </summary>
        public static void UpdateCurrentStage(FlowThread thread, Guid stageId, bool resumePreviousStage, Guid tenantId, DataAccessContext readContext, DataAccessContext writeContext)
        {
            var adapter = DataAdapterFactory.Instance.GetFlowStageDataAdapter(tenantId);
            if (stageId == Guid.Empty && resumePreviousStage)
                stageId = adapter.GetPreviousStage(thread.Flow.Id, readContext) ?? Guid.Empty;
            if (stageId == Guid.Empty || thread.Flow.CurrentStageId == stageId)
                return;
            adapter.StartStage(thread.Flow.Id, stageId, writeContext);
            thread.Flow.CurrentStageId = stageId;
        }

        /// <summary>
        /// Undoes a stage change when its step is rolled back: the previous stage is the current one again.
        /// </summary>
        public static void Rollback(FlowThread thread, DataAccessContext readContext, Guid tenantId, DataAccessContext writeContext)
        {
            var adapter = DataAdapterFactory.Instance.GetFlowStageDataAdapter(tenantId);
            Guid? previous = adapter.GetPreviousStage(thread.Flow.Id, readContext);
            if (previous.HasValue)
            {
                adapter.StartStage(thread.Flow.Id, previous.Value, writeContext);
                thread.Flow.CurrentStageId = previous;
            }
        }

        public static void EndCurrentStage(Flow flow, Guid tenantId, DataAccessContext writeContext)
        {
            DataAdapterFactory.Instance.GetFlowStageDataAdapter(tenantId).EndCurrentStage(flow.Id, writeContext);
            flow.CurrentStageId = null;
        }
    }
}
