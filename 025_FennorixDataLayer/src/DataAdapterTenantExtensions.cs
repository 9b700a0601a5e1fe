using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer.Organization.GroupDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// The adapters' reads in a tenant named by its id as text, in a context of their own, or within
    /// an open transaction.
    /// </summary>
    public static class DataAdapterTenantExtensions
    {
        /// <summary>
        /// The text must parse as a Guid, or the constructor throws before any read. The adapter
        /// keeps this TenantId after the call.
        /// </summary>
        public static void Fill<T>(this IDataAdapter<T> adapter, T entity, string tenantId)
        {
            adapter.TenantId = new Guid(tenantId);
            // The context lives only for the fill and is disposed on return.
            using (var context = new DataAccessContext())
            {
                adapter.Fill(entity, context);
            }
        }

        /// <summary>
        /// TenantId stays as already set on the adapter. The transaction and its connection remain
        /// the caller's to commit or roll back.
        /// </summary>
        public static void Fill<T>(this IDataAdapter<T> adapter, T entity, IDbTransaction ts)
        {
            adapter.Fill(entity, new DataAccessContext(ts.Connection, ts));
        }

        public static List<User> GetGroupUsers(this IGroupDataAdapter adapter, Group group, string tenantId)
        {
            adapter.TenantId = new Guid(tenantId);
            using (var context = new DataAccessContext())
            {
                return adapter.GetGroupUsers(group, context);
            }
        }

        public static List<User> GetGroupUsers(this IGroupDataAdapter adapter, Group group, IDbTransaction ts)
        {
            return adapter.GetGroupUsers(group, new DataAccessContext(ts.Connection, ts));
        }
    }
}
