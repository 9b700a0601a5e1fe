using System;
using Fennorix.DataLayer.Security.SecurityMemberDataAdapters;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// The adapter of the security members (users, groups, nodes) as one kind.
    /// </summary>
    public partial class DataAdapterFactory
    {
        public SecurityMemberDataAdapter GetSecurityMemberDataAdapter(Guid tenantId)
        {
            return new SecurityMemberDataAdapter { TenantId = tenantId };
        }
    }
}
