using System;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Provider.ProfileDataAdapters
{
    /// <summary>
    /// The profile properties of a tenant's users in portable SQL.
    /// </summary>
    public class ProfileDataAdapter : IProfileDataAdapter
    {
        public Guid TenantId { get; set; }

        /// <summary>
        /// The property's stored value, or null when there is none.
        /// </summary>
        public virtual string Get(Guid userId, string name, DataAccessContext context)
        {
            return (string)OrganizationSql.Scalar("SELECT value FROM user_profile WHERE tenant_id = @tenant AND user_id = @user AND property = @property", context,
                "tenant", TenantId, "user", userId, "property", name);
        }

        public virtual void Update(Guid userId, string name, string valueXml, DataAccessContext context)
        {
            // The update deletes the row and then inserts it, so a property without a row is
            // created. At most one row per tenant, user and property remains.
            OrganizationSql.Execute("DELETE FROM user_profile WHERE tenant_id = @tenant AND user_id = @user AND property = @property", context,
                "tenant", TenantId, "user", userId, "property", name);
            // Both statements run in the caller's context, so whether they commit together depends
            // on that context.
            OrganizationSql.Execute("INSERT INTO user_profile (tenant_id, user_id, property, value) VALUES (@tenant, @user, @property, @value)", context,
                "tenant", TenantId, "user", userId, "property", name, "value", valueXml);
        }
    }
}
