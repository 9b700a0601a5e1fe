using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStageDataAdapters
{
    /// <summary>
    /// The stages a flow has gone through (table flow_stage); the open one is its current stage.
    /// </summary>
    public class FlowStageDataAdapter : GenericDataAdapter<FlowStage>, IFlowStageDataAdapter
    {
        /// <summary>
        /// Read takes the columns by position (0 id, 1 flow_id, 2 stage_id, 3 time_started, 4
        /// time_ended), so keep this order in step with it. The trailing space lets a WHERE clause
        /// be appended directly.
        /// </summary>
        private const string Columns = "SELECT id, flow_id, stage_id, time_started, time_ended FROM flow_stage ";

        protected override void FillImplementation(FlowStage persistibleObject, DataAccessContext context)
        {
            // A missing row raises ObjectNotFoundException instead of leaving the object unfilled.
            FlowStage stage = Read(Columns + "WHERE id = @key", persistibleObject.Id, null, context).FirstOrDefault();
            if (stage == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.FlowId = stage.FlowId;
            persistibleObject.TemplateStageId = stage.TemplateStageId;
            persistibleObject.TimeStarted = stage.TimeStarted;
            persistibleObject.TimeEnded = stage.TimeEnded;
        }

        protected override void DropImplementation(FlowStage persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM flow_stage WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// Closes the flow's open stage, if any.
        /// </summary>
        public virtual void EndCurrentStage(Guid flowId, DataAccessContext context)
        {
            // This closes every open row of the flow, not only one. The flow's pointer is cleared
            // even when no row was open.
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
            // Ending first leaves the new row as the flow's only open stage, which the time_ended
            // IS NULL tests rely on.
            EndCurrentStage(flowId, context);
            // In PostgreSQL, now() is the transaction's start time. When both statements share a
            // transaction, the closed stage's end equals the new stage's start.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_stage (id, flow_id, stage_id, time_started) VALUES (@id, @flow, @stage, now())", context,
                DataAccessHelper.CreateParameter(context, "id", Guid.NewGuid()),
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "stage", stageId));
            // current_stage_id receives the template stage id (column stage_id), not the id of the
            // new flow_stage row.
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
            // This takes the newest stage that has ended. The open current stage is left out by
            // the IS NOT NULL test.
            object value = DataAccessHelper.ExecuteScalar("SELECT stage_id FROM flow_stage WHERE flow_id = @flow AND time_ended IS NOT NULL ORDER BY time_started DESC LIMIT 1", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId));
            // ExecuteScalar gives null when no row matches; the DBNull test covers a null column.
            return value == null || value is DBNull ? (Guid?)null : (Guid)value;
        }

        public virtual FlowStage GetLastStage(Guid flowId, DataAccessContext context)
        {
            // The open stage is included, so when one is open this returns the current stage.
            return Read(Columns + "WHERE flow_id = @key ORDER BY time_started DESC LIMIT 1", flowId, null, context).FirstOrDefault();
        }

        public virtual FlowStage GetLastStage(Guid flowId, Guid templateStageId, DataAccessContext context)
        {
            // Only this overload binds @stage. The other callers pass null, so Read binds @key
            // alone.
            return Read(Columns + "WHERE flow_id = @key AND stage_id = @stage ORDER BY time_started DESC LIMIT 1", flowId, templateStageId, context).FirstOrDefault();
        }

        public virtual List<FlowStage> GetFlowStages(Guid flowId, DataAccessContext context)
        {
            return Read(Columns + "WHERE flow_id = @key ORDER BY time_started", flowId, null, context);
        }

        // Stage alerts and the stages' history are not stored.
        public virtual List<FlowStage> GetFlowStagesToDispatch(bool isExpectedTime, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void SetStageAlertAsDispatched(Guid flowStageId, bool isExpectedTime, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual List<FlowStageHistory> GetStepHistory(FlowStep flowStep, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual List<FlowStageHistory> GetStageHistory(FlowStage stage, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void CreateHistory(FlowStageHistory history, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void DropHistory(FlowStageHistory history, DataAccessContext context) { throw new NotSupportedException(); }

        private static List<FlowStage> Read(string sql, Guid key, Guid? stageId, DataAccessContext context)
        {
            var stages = new List<FlowStage>();
            var parameters = new List<IDataParameter> { DataAccessHelper.CreateParameter(context, "key", key) };
            // A query that names @stage must pass stageId, or the parameter stays unbound.
            if (stageId.HasValue)
                parameters.Add(DataAccessHelper.CreateParameter(context, "stage", stageId.Value));
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, parameters.ToArray()))
            {
                while (reader.Read())
                    stages.Add(new FlowStage { Id = reader.GetGuid(0), FlowId = reader.GetGuid(1), TemplateStageId = reader.GetGuid(2), TimeStarted = reader.GetDateTime(3), TimeEnded = reader.IsDBNull(4) ? (DateTime?)null : reader.GetDateTime(4) });
            }
            return stages;
        }
    }
}
