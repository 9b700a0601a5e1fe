using System;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStageDataAdapters
{
    /// <summary>
    /// The stages a flow has gone through (table flow_stage); the open one is its current stage.
    /// </summary>
    public class FlowStageDataAdapter
    {
        public Guid TenantId { get; set; }

        /// <summary>
        /// Closes the flow's open stage, if any.
        /// </summary>
        public virtual void EndCurrentStage(Guid flowId, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_stage SET time_ended = now() WHERE flow_id = @flow AND time_ended IS NULL", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId));
            DataAccessHelper.ExecuteNonQuery("UPDATE flow SET current_stage_id = NULL WHERE id = @flow", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId));
        }

        /// <summary>
        /// Closes the open stage and opens the given one.
        /// </summary>
        public virtual void StartStage(Guid flowId, Guid stageId, DataAccessContext context)
        {
            EndCurrentStage(flowId, context);
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_stage (id, flow_id, stage_id, time_started) VALUES (@id, @flow, @stage, now())", context,
                DataAccessHelper.CreateParameter(context, "id", Guid.NewGuid()),
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "stage", stageId));
            DataAccessHelper.ExecuteNonQuery("UPDATE flow SET current_stage_id = @stage WHERE id = @flow", context,
                DataAccessHelper.CreateParameter(context, "stage", stageId),
                DataAccessHelper.CreateParameter(context, "flow", flowId));
        }

        /// <summary>
        /// The stage before the current one, or null.
        /// </summary>
        public virtual Guid? GetPreviousStage(Guid flowId, DataAccessContext context)
        {
            object value = DataAccessHelper.ExecuteScalar("SELECT stage_id FROM flow_stage WHERE flow_id = @flow AND time_ended IS NOT NULL ORDER BY time_started DESC LIMIT 1", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId));
            return value == null || value is DBNull ? (Guid?)null : (Guid)value;
        }
    }
}
