using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Flows.FlowStageToDataAdapters
{
    /// <summary>
    /// The stage alerts of flows (table flow_stage_to), keyed by flow, stage, member and kind.
    /// </summary>
    public class FlowStageToDataAdapter : GenericDataAdapter<FlowStageTo>, IFlowStageToDataAdapter
    {
        private const string Key = " WHERE tenant_id = @tenant AND flow_id = @flow AND stage_id = @stage AND member_id = @member AND is_expected_time = @expected";

        private IDataParameter[] KeyOf(FlowStageTo stageTo, DataAccessContext context, params IDataParameter[] more)
        {
            var parameters = new List<IDataParameter>
            {
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "flow", stageTo.Stage.Flow.Id),
                DataAccessHelper.CreateParameter(context, "stage", stageTo.Stage.StageId), DataAccessHelper.CreateParameter(context, "member", stageTo.MemberId),
                DataAccessHelper.CreateParameter(context, "expected", stageTo.IsExpectedTime)
            };
            parameters.AddRange(more);
            return parameters.ToArray();
        }

        private static DateTime? Date(IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? (DateTime?)null : reader.GetDateTime(i);
        }

        private List<FlowStageTo> Read(string sql, DataAccessContext context, params IDataParameter[] parameters)
        {
            var alerts = new List<FlowStageTo>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT flow_id, stage_id, member_id, is_expected_time, delivered, push_delivered, read, read_by FROM flow_stage_to" + sql, context, parameters))
            {
                while (reader.Read())
                    alerts.Add(new FlowStageTo(new FlowStage(new Flow(reader.GetGuid(0)), reader.GetGuid(1)), reader.GetGuid(2), reader.GetBoolean(3))
                    {
                        Delivered = Date(reader, 4),
                        PushDelivered = Date(reader, 5),
                        Read = Date(reader, 6),
                        ReadBy = reader.IsDBNull(7) ? null : new User(reader.GetGuid(7)),
                    });
            }
            return alerts;
        }

        protected override void FillImplementation(FlowStageTo persistibleObject, DataAccessContext context)
        {
            var stored = Read(Key, context, KeyOf(persistibleObject, context));
            if (stored.Count == 0)
                throw new ObjectNotFoundException("FlowStageTo " + persistibleObject.Stage.Flow.Id + " " + persistibleObject.Stage.StageId + " " + persistibleObject.MemberId);
            persistibleObject.Delivered = stored[0].Delivered;
            persistibleObject.PushDelivered = stored[0].PushDelivered;
            persistibleObject.Read = stored[0].Read;
            persistibleObject.ReadBy = stored[0].ReadBy;
        }

        protected override void DropImplementation(FlowStageTo persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM flow_stage_to" + Key, context, KeyOf(persistibleObject, context));
        }

        protected override void UpdateImplementation(FlowStageTo persistibleObject, DataAccessContext context)
        {
            UpdateFlowStageTo(persistibleObject, context);
        }

        /// <summary>
        /// Stores the alert with its delivery and read times, replacing the stored row.
        /// </summary>
        public void UpdateFlowStageTo(FlowStageTo persistibleObject, DataAccessContext context)
        {
            DropImplementation(persistibleObject, context);
            DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_stage_to (tenant_id, flow_id, stage_id, member_id, is_expected_time, delivered, push_delivered, read, read_by) " +
                                             "VALUES (@tenant, @flow, @stage, @member, @expected, @delivered, @pushDelivered, @read, @readBy)", context,
                KeyOf(persistibleObject, context, DataAccessHelper.CreateParameter(context, "delivered", persistibleObject.Delivered),
                    DataAccessHelper.CreateParameter(context, "pushDelivered", persistibleObject.PushDelivered), DataAccessHelper.CreateParameter(context, "read", persistibleObject.Read),
                    DataAccessHelper.CreateParameter(context, "readBy", persistibleObject.ReadBy == null ? (object)null : persistibleObject.ReadBy.Id)));
        }

        public void UpdateDeliveredDate(FlowStageTo persistibleObject, bool isPushNotification, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE flow_stage_to SET " + (isPushNotification ? "push_delivered" : "delivered") + " = now()" + Key, context, KeyOf(persistibleObject, context));
        }

        public List<FlowStageTo> GetAllStagesToForUser(User user, DataAccessContext context)
        {
            return Read(" WHERE tenant_id = @tenant AND member_id = @member", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "member", user.Id));
        }
    }
}
