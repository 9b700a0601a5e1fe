using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStepDataAdapters
{
    /// <summary>
    /// The jobs bots run for flow steps (table bot_job): (flow, step, bot, status, message).
    /// </summary>
    public class BotJobDataAdapter
    {
        /// <summary>
        /// Every insert, update and read is limited to this tenant, so set it before any call.
        /// </summary>
        public Guid TenantId { get; set; }

        public virtual void Insert(Guid flowId, Guid flowStepId, Guid botId, BotJobStatus status, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("INSERT INTO bot_job (id, tenant_id, bot_id, flow_id, flow_step_id, status) VALUES (@id, @tenant, @bot, @flow, @step, @status)", context,
                DataAccessHelper.CreateParameter(context, "id", Guid.NewGuid()),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "bot", botId),
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "step", flowStepId),
                DataAccessHelper.CreateParameter(context, "status", (int)status));
        }

        public virtual void UpdateStatus(Guid flowId, Guid flowStepId, Guid botId, BotJobStatus status, string message, DataAccessContext context)
        {
            // A null message is stored as NULL. Every row of this tenant, flow, step and bot is
            // updated, not just one.
            DataAccessHelper.ExecuteNonQuery("UPDATE bot_job SET status = @status, output = @message, time_updated = now() " +
                "WHERE tenant_id = @tenant AND flow_id = @flow AND flow_step_id = @step AND bot_id = @bot", context,
                DataAccessHelper.CreateParameter(context, "status", (int)status),
                DataAccessHelper.CreateParameter(context, "message", (object)message ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "step", flowStepId),
                DataAccessHelper.CreateParameter(context, "bot", botId));
        }

        /// <summary>
        /// The bot's jobs still to run or running, oldest first (of one flow when flowId is given).
        /// </summary>
        public virtual List<Tuple<Guid, Guid, Guid, BotJobStatus, string>> GetActive(Guid botId, Guid? flowId, DataAccessContext context)
        {
            // The ::uuid cast gives the parameter a type when flowId is bound as DBNull. A null
            // flowId then matches every flow.
            return Read("bot_id = @bot AND (@flow::uuid IS NULL OR flow_id = @flow) AND status IN (@waiting, @executing)", context,
                DataAccessHelper.CreateParameter(context, "bot", botId),
                DataAccessHelper.CreateParameter(context, "flow", flowId.HasValue ? (object)flowId.Value : DBNull.Value),
                DataAccessHelper.CreateParameter(context, "waiting", (int)BotJobStatus.WaitingLocking),
                DataAccessHelper.CreateParameter(context, "executing", (int)BotJobStatus.Executing));
        }

        public virtual Tuple<Guid, Guid, Guid, BotJobStatus, string> Get(Guid flowId, Guid flowStepId, Guid botId, DataAccessContext context)
        {
            var jobs = Read("flow_id = @flow AND flow_step_id = @step AND bot_id = @bot", context,
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "step", flowStepId),
                DataAccessHelper.CreateParameter(context, "bot", botId));
            // When several jobs match, the oldest by time_created is returned.
            return jobs.Count == 0 ? null : jobs[0];
        }

        private List<Tuple<Guid, Guid, Guid, BotJobStatus, string>> Read(string condition, DataAccessContext context, params IDataParameter[] parameters)
        {
            // Read binds @tenant itself, so callers never pass it.
            var all = new List<IDataParameter>(parameters) { DataAccessHelper.CreateParameter(context, "tenant", TenantId) };
            var jobs = new List<Tuple<Guid, Guid, Guid, BotJobStatus, string>>();
            // The condition is joined to the tenant test with AND. An OR inside it must be
            // parenthesised, as GetActive does, or rows of other tenants can match.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT flow_id, flow_step_id, bot_id, status, output FROM bot_job WHERE tenant_id = @tenant AND " + condition + " ORDER BY time_created", context, all.ToArray()))
            {
                while (reader.Read())
                    jobs.Add(Tuple.Create(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (BotJobStatus)reader.GetInt32(3), reader.IsDBNull(4) ? null : reader.GetString(4)));
            }
            return jobs;
        }
    }
}
