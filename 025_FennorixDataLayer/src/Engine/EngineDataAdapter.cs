using System;
using System.Collections.Generic;
using System.Data;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Engine
{
    /// <summary>
    /// The engine's queue of flow threads to process (table thread_to_process): a thread is
    /// written with the time after which it is due, and released once processed.
    /// </summary>
    public class EngineDataAdapter
    {
        private const int Pending = 0;
        private const int Released = 10;

        public Guid? TenantId { get; set; }

        public virtual void WriteThreadToProcessRequest(Guid flowId, Guid threadId, TimeSpan delay, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("INSERT INTO thread_to_process (tenant_id, flow_id, thread_id, status, check_after) VALUES (@tenant, @flow, @thread, @status, @after) " +
                "ON CONFLICT (flow_id, thread_id) DO UPDATE SET status = @status, check_after = @after", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId.Value),
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "thread", threadId),
                DataAccessHelper.CreateParameter(context, "status", Pending),
                DataAccessHelper.CreateParameter(context, "after", GetCheckAfterDate(delay)));
        }

        public virtual void ReleaseThreadToProcessRequest(Guid flowId, Guid threadId, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE thread_to_process SET status = @status WHERE flow_id = @flow AND thread_id = @thread", context,
                DataAccessHelper.CreateParameter(context, "status", Released),
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "thread", threadId));
        }

        /// <summary>
        /// The threads due now, over all tenants, oldest first: (tenant, flow, thread).
        /// </summary>
        public virtual List<Tuple<Guid, Guid, Guid>> GetThreadsToProcess(DataAccessContext context)
        {
            var result = new List<Tuple<Guid, Guid, Guid>>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT tenant_id, flow_id, thread_id FROM thread_to_process WHERE status = @status AND check_after <= @now ORDER BY check_after", context,
                DataAccessHelper.CreateParameter(context, "status", Pending),
                DataAccessHelper.CreateParameter(context, "now", TimestampFactory.Instance.UTCNow)))
            {
                while (reader.Read())
                    result.Add(Tuple.Create(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2)));
            }
            return result;
        }

        public virtual void PurgueProcessedThreads(DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM thread_to_process WHERE status = @status", context,
                DataAccessHelper.CreateParameter(context, "status", Released));
        }

        /// <summary>
        /// The service a queued flow runs on, locked for update; the PostgreSQL queue keeps no services.
        /// </summary>
        protected virtual Fennorix.BusinessLayer.Security.ServiceInfo GetServiceInfoWithUpdateLock(Guid flowId, DataAccessContext context, out bool timedOut)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Marks the queued threads whose time has passed as timed out; the PostgreSQL queue keeps them due.
        /// </summary>
        public virtual void PurgeTimedOutFlows(DataAccessContext context)
        {
        }

        protected static DateTime GetCheckAfterDate(TimeSpan delay)
        {
            DateTime now = TimestampFactory.Instance.UTCNow;
            return delay >= DateTime.MaxValue - now ? DateTime.MaxValue : now + delay;
        }
    }
}
