using System;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStepActionToDataAdapters
{
    /// <summary>
    /// Marks an action's addressee row read (table flow_step_action_to), for an action of the
    /// flow given in the tenant.
    /// </summary>
    public class FlowStepActionToReadDataAdapter
    {
        public Guid TenantId { get; set; }

        /// <summary>
        /// The rows marked: 0 when the flow of the tenant has no such action and addressee; a row
        /// already read keeps its first time.
        /// </summary>
        public int SetAsRead(Guid flowId, Guid actionId, Guid actionToId, DataAccessContext context)
        {
            return DataAccessHelper.ExecuteNonQuery(
                "UPDATE flow_step_action_to x SET time_read = COALESCE(x.time_read, now()) FROM flow_step_action a JOIN flow f ON f.id = a.flow_id " +
                "WHERE x.id = @actionTo AND x.flow_step_action_id = @action AND a.id = x.flow_step_action_id AND a.flow_id = @flow AND f.tenant_id = @tenant", context,
                DataAccessHelper.CreateParameter(context, "actionTo", actionToId),
                DataAccessHelper.CreateParameter(context, "action", actionId),
                DataAccessHelper.CreateParameter(context, "flow", flowId),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId));
        }
    }
}
