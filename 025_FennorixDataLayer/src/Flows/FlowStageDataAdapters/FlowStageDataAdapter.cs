using System;
using System.Collections.Generic;
using System.Data;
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
        /// The stages of a flow in the order they opened: (stage, started, ended).
        /// </summary>
        public virtual List<Tuple<Guid, DateTime, DateTime?>> GetStages(Guid flowId, DataAccessContext context)
        {
            var stages = new List<Tuple<Guid, DateTime, DateTime?>>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT stage_id, time_started, time_ended FROM flow_stage WHERE flow_id = @flow ORDER BY time_started", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId)))
            {
                while (reader.Read())
                    stages.Add(Tuple.Create(reader.GetGuid(0), reader.GetDateTime(1), reader.IsDBNull(2) ? (DateTime?)null : reader.GetDateTime(2)));
            }
            return stages;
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
