using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Lists
{
    /// <summary>
    /// The roles allowed on a view, chart, KPI, dashboard or link (list_item_permission), and
    /// whether a user holds one of them (security_role_member).
    /// </summary>
    public static class ListItemPermissions
    {
        public static List<PackageItemPermission> Read(Guid tenantId, string objectType, Guid objectId, DataAccessContext context)
        {
            var permissions = new List<PackageItemPermission>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT role_id, permission FROM list_item_permission WHERE tenant_id = @tenant AND object_type = @type AND object_id = @id AND operation = 0 ORDER BY role_id", context,
                DataAccessHelper.CreateParameter(context, "tenant", tenantId),
                DataAccessHelper.CreateParameter(context, "type", objectType),
                DataAccessHelper.CreateParameter(context, "id", objectId)))
            {
                while (reader.Read())
                    permissions.Add(new PackageItemPermission { SecurityRoleId = reader.GetGuid(0), Permission = (AccessLevel)reader.GetInt32(1) });
            }
            return permissions;
        }

        /// <summary>
        /// Deletes the row of a dashboard or link from its table, with the roles allowed on it.
        /// </summary>
        public static void Drop(Guid tenantId, string objectType, string table, Guid objectId, DataAccessContext context)
        {
            Write(tenantId, objectType, objectId, null, context);
            DataAccessHelper.ExecuteNonQuery("DELETE FROM " + table + " WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", tenantId),
                DataAccessHelper.CreateParameter(context, "id", objectId));
        }

        /// <summary>
        /// Replaces the roles of an item with those given, each for the operation given with it
        /// (0 for items that have no operations).
        /// </summary>
        public static void Write(Guid tenantId, string objectType, Guid objectId, IEnumerable<PackageItemPermission> permissions, DataAccessContext context, Func<PackageItemPermission, int> operation = null)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM list_item_permission WHERE tenant_id = @tenant AND object_type = @type AND object_id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", tenantId),
                DataAccessHelper.CreateParameter(context, "type", objectType),
                DataAccessHelper.CreateParameter(context, "id", objectId));
            foreach (PackageItemPermission permission in permissions ?? Enumerable.Empty<PackageItemPermission>())
                DataAccessHelper.ExecuteNonQuery("INSERT INTO list_item_permission (tenant_id, object_type, object_id, role_id, permission, operation) VALUES (@tenant, @type, @id, @role, @permission, @operation)", context,
                    DataAccessHelper.CreateParameter(context, "tenant", tenantId),
                    DataAccessHelper.CreateParameter(context, "type", objectType),
                    DataAccessHelper.CreateParameter(context, "id", objectId),
                    DataAccessHelper.CreateParameter(context, "role", permission.SecurityRoleId),
                    DataAccessHelper.CreateParameter(context, "permission", (int)permission.Permission),
                    DataAccessHelper.CreateParameter(context, "operation", operation == null ? 0 : operation(permission)));
        }

        /// <summary>
        /// True when one of the members (a user and the users it substitutes) is in a role allowed
        /// on the item for the operation, and none of their roles is denied.
        /// </summary>
        public static bool IsAllowed(Guid tenantId, string objectType, Guid objectId, int operation, IEnumerable<Guid> members, DataAccessContext context)
        {
            var parameters = new List<IDataParameter>
            {
                DataAccessHelper.CreateParameter(context, "tenant", tenantId),
                DataAccessHelper.CreateParameter(context, "type", objectType),
                DataAccessHelper.CreateParameter(context, "id", objectId),
                DataAccessHelper.CreateParameter(context, "operation", operation)
            };
            string sql = "SELECT MAX(p.permission) FROM list_item_permission p JOIN security_role_member m ON m.role_id = p.role_id " +
                         "WHERE p.tenant_id = @tenant AND p.object_type = @type AND p.object_id = @id AND p.operation = @operation AND " + InList("m.user_id", members, parameters, context);
            object level = DataAccessHelper.ExecuteScalar(sql, context, parameters.ToArray());
            return level != null && Convert.ToInt32(level) == (int)AccessLevel.Allow;
        }

        /// <summary>
        /// The roles a user is a member of.
        /// </summary>
        public static List<Guid> GetUserRoles(Guid tenantId, Guid userId, DataAccessContext context)
        {
            var roles = new List<Guid>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT m.role_id FROM security_role_member m JOIN security_role r ON r.id = m.role_id WHERE r.tenant_id = @tenant AND m.user_id = @user", context,
                DataAccessHelper.CreateParameter(context, "tenant", tenantId),
                DataAccessHelper.CreateParameter(context, "user", userId)))
            {
                while (reader.Read())
                    roles.Add(reader.GetGuid(0));
            }
            return roles;
        }

        /// <summary>
        /// "column IN (the packages and the packages above them)": a package inherits the items
        /// of its containers.
        /// </summary>
        public static string InPackagesAbove(string column, IEnumerable<Guid> packages, List<IDataParameter> parameters, DataAccessContext context)
        {
            string own = InList(column, packages, parameters, context);
            return "(" + own + " OR " + column + " IN (WITH RECURSIVE above (id, container_id) AS (SELECT id, container_id FROM package WHERE " + own.Replace(column, "id") +
                   " UNION ALL SELECT p.id, p.container_id FROM package p JOIN above ON p.id = above.container_id) SELECT id FROM above))";
        }

        /// <summary>
        /// "column IN (@p0, @p1, ...)" with a parameter per value; false for no values.
        /// </summary>
        public static string InList(string column, IEnumerable<Guid> values, List<IDataParameter> parameters, DataAccessContext context)
        {
            var names = new List<string>();
            foreach (Guid value in values ?? Enumerable.Empty<Guid>())
            {
                string name = "in" + parameters.Count;
                parameters.Add(DataAccessHelper.CreateParameter(context, name, value));
                names.Add("@" + name);
            }
            return names.Count == 0 ? "false" : column + " IN (" + string.Join(", ", names) + ")";
        }
    }
}
