/*
 * Keeps one block of bytes per tenant, user and page path in the personalization table. Update
 * works as a replace: it removes the old row through Drop and then inserts the new one. Every
 * statement is scoped by TenantId, so it must be set before any call.
 */
using System;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Provider.PersonalizationDataAdapters
{
    /// <summary>
    /// The personalization data each of a tenant's users keeps for a page, in portable SQL.
    /// </summary>
    public class PersonalizationDataAdapter : IPersonalizationDataAdapter
    {
        /// <summary>
        /// Every query, insert and delete filters on or writes this value, so one instance only
        /// ever touches a single tenant's rows.
        /// </summary>
        public Guid TenantId { get; set; }

        /// <summary>
        /// The stored data, or null when there is none.
        /// </summary>
        public virtual byte[] Get(string path, Guid userId, DataAccessContext context)
        {
            return (byte[])OrganizationSql.Scalar("SELECT data FROM personalization WHERE tenant_id = @tenant AND user_id = @user AND path = @path", context,
                "tenant", TenantId, "user", userId, "path", path);
        }

        public virtual void Update(string path, Guid userId, byte[] data, DataAccessContext context)
        {
            // Removing any existing row first makes Update replace the data stored under this
            // tenant, user and path instead of adding a second row beside it.
            Drop(path, userId, context);
            OrganizationSql.Execute("INSERT INTO personalization (tenant_id, user_id, path, data) VALUES (@tenant, @user, @path, @data)", context,
                "tenant", TenantId, "user", userId, "path", path, "data", data);
        }

        public virtual void Drop(string path, Guid userId, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM personalization WHERE tenant_id = @tenant AND user_id = @user AND path = @path", context,
                "tenant", TenantId, "user", userId, "path", path);
        }
    }
}
