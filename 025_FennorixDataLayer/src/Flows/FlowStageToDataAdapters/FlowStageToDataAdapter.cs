using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStageToDataAdapters
{
    /// <summary>
    /// The alerts of a flow's stages sent to members (table flow_stage_to), by stage, member and
    /// whether the alert is the expected-time one.
    /// </summary>
    public class FlowStageToDataAdapter : GenericDataAdapter<FlowStageTo>, IFlowStageToDataAdapter
    {
        /// <summary>
        /// Read takes these by position: 0 stage, 1 member, 2 expected flag, 3 delivered, 4 read, 5
        /// reader, 6 the joined stage's flow_id. The trailing space lets a WHERE clause follow.
        /// </summary>
        private const string Columns = "SELECT t.flow_stage_id, t.member_id, t.is_expected_time, t.time_delivered, t.time_read, t.read_by, s.flow_id FROM flow_stage_to t JOIN flow_stage s ON s.id = t.flow_stage_id ";

        protected override void FillImplementation(FlowStageTo persistibleObject, DataAccessContext context)
        {
            // The key is stage, member and expected flag. The flow test also needs Stage.FlowId
            // set on the object being filled.
            List<FlowStageTo> alerts = Read(Columns + "WHERE t.flow_stage_id = @stage AND t.member_id = @member AND t.is_expected_time = @expected AND s.flow_id = @flow", persistibleObject, context);
            if (alerts.Count == 0)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException(persistibleObject.Stage.Id.ToString());
            persistibleObject.Delivered = alerts[0].Delivered;
            persistibleObject.Read = alerts[0].Read;
            persistibleObject.ReadBy = alerts[0].ReadBy;
        }

        protected override void DropImplementation(FlowStageTo persistibleObject, DataAccessContext context)
        {
            // Only the three key columns are matched. The other bound values go unused by this
            // statement.
            Execute("DELETE FROM flow_stage_to WHERE flow_stage_id = @stage AND member_id = @member AND is_expected_time = @expected", persistibleObject, context);
        }

        public virtual void UpdateFlowStageTo(FlowStageTo persistibleObject, DataAccessContext context)
        {
            Execute("UPDATE flow_stage_to SET time_read = @read, read_by = @reader WHERE flow_stage_id = @stage AND member_id = @member AND is_expected_time = @expected", persistibleObject, context);
        }

        /// <summary>
        /// Records the alert's delivery (by any channel; push deliveries are not told apart).
        /// </summary>
        public virtual void UpdateDeliveredDate(FlowStageTo persistibleObject, bool isPushNotification, DataAccessContext context)
        {
            // The time is set on the object before the write, so the caller holds the same UTC
            // value that is stored.
            persistibleObject.Delivered = DateTime.UtcNow;
            Execute("UPDATE flow_stage_to SET time_delivered = @delivered WHERE flow_stage_id = @stage AND member_id = @member AND is_expected_time = @expected", persistibleObject, context);
        }

        public virtual List<FlowStageTo> GetAllStagesToForUser(User user, DataAccessContext context)
        {
            // The placeholder alert only supplies the member. Its other values are bound, but the
            // query names only @member. In PostgreSQL, undelivered alerts sort last.
            return Read(Columns + "WHERE t.member_id = @member ORDER BY t.time_delivered", new FlowStageTo(new FlowStage(), user.Id, false), context);
        }

        private void Execute(string sql, FlowStageTo alert, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery(sql, context, Parameters(alert, context));
        }

        private static IDataParameter[] Parameters(FlowStageTo alert, DataAccessContext context)
        {
            // Every statement gets all seven parameters whether it names them or not. Missing
            // dates and a missing reader are sent as DBNull.
            return new IDataParameter[]
            {
                DataAccessHelper.CreateParameter(context, "stage", alert.Stage.Id),
                DataAccessHelper.CreateParameter(context, "flow", alert.Stage.FlowId),
                DataAccessHelper.CreateParameter(context, "member", alert.MemberId),
                DataAccessHelper.CreateParameter(context, "expected", alert.IsExpectedTime),
                DataAccessHelper.CreateParameter(context, "delivered", alert.Delivered.HasValue ? (object)alert.Delivered.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "read", alert.Read.HasValue ? (object)alert.Read.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "reader", alert.ReadBy == null ? (object)DBNull.Value : alert.ReadBy.Id)
            };
        }

        private static List<FlowStageTo> Read(string sql, FlowStageTo key, DataAccessContext context)
        {
            var alerts = new List<FlowStageTo>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, Parameters(key, context)))
            {
                while (reader.Read())
                {
                    // The stage is a stub holding only Id and FlowId, and ReadBy is a User holding
                    // only its id.
                    alerts.Add(new FlowStageTo(new FlowStage { Id = reader.GetGuid(0), FlowId = reader.GetGuid(6) }, reader.GetGuid(1), reader.GetBoolean(2))
                    {
                        Delivered = reader.IsDBNull(3) ? (DateTime?)null : reader.GetDateTime(3),
                        Read = reader.IsDBNull(4) ? (DateTime?)null : reader.GetDateTime(4),
                        ReadBy = reader.IsDBNull(5) ? null : new User(reader.GetGuid(5))
                    });
                }
            }
            return alerts;
        }
    }
}
