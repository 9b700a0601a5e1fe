using System;
using Fennorix.BusinessLayer.Interfaces;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Security.SecurityMemberDataAdapters
{
    /// <summary>
    /// The tenant's security members: its users, groups and organization nodes.
    /// </summary>
    public class SecurityMemberDataAdapter
    {
        public Guid TenantId { get; set; }

        public virtual bool Exists(IFlowRoleMember member, DataAccessContext context)
        {
            return Convert.ToInt64(DataAccessHelper.ExecuteScalar(
                "SELECT (SELECT count(*) FROM app_user WHERE tenant_id = @tenant AND id = @id) + (SELECT count(*) FROM app_group WHERE tenant_id = @tenant AND id = @id) " +
                "+ (SELECT count(*) FROM organization_node WHERE tenant_id = @tenant AND id = @id)", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", member.Id))) > 0;
        }
    }
}
