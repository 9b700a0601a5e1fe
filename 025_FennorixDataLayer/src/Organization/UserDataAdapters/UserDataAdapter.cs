using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Organization.UserDataAdapters
{
    /// <summary>
    /// A tenant's users in portable SQL.
    /// </summary>
    public partial class UserDataAdapter : GenericDataAdapter<User>
    {
        /// <summary>
        /// Ends with the tenant filter so callers append " AND ...". The column order must match
        /// the indexes read in Read.
        /// </summary>
        private const string UserColumns = "id, login_name, name, email, password_hash, culture, ui_culture, enabled, node_id, description, calendar_id, ldap_path FROM app_user WHERE tenant_id = @tenant";

        /// <summary>
        /// The ids of the user and of every member that holds him: the nodes above him and the groups
        /// that hold any of these, at any depth.
        /// </summary>
        private const string UserContainers =
            "WITH RECURSIVE ancestor (id) AS (SELECT node_id FROM app_user WHERE tenant_id = @tenant AND id = @user " +
            "UNION SELECT n.parent_id FROM organization_node n JOIN ancestor a ON n.id = a.id WHERE n.tenant_id = @tenant AND n.parent_id IS NOT NULL), " +
            "container (id) AS (SELECT @user UNION SELECT id FROM ancestor UNION SELECT gm.group_id FROM group_member gm JOIN container c ON gm.member_id = c.id) ";

        protected override void FillImplementation(User persistibleObject, DataAccessContext context)
        {
            // Leaves the user unchanged when the tenant has no row with this id.
            Read(persistibleObject, "SELECT " + UserColumns + " AND id = @key", persistibleObject.Id, context);
        }

        protected override void DropImplementation(User persistibleObject, DataAccessContext context)
        {
            // The row stays and is only disabled; queries filtering on enabled stop counting it.
            DataAccessHelper.ExecuteNonQuery("UPDATE app_user SET enabled = false WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// Fills the user whose login name is set; false when the tenant has no such user.
        /// </summary>
        public virtual bool FillForLogon(User user, DataAccessContext context)
        {
            // Compares lower-cased on both sides, so the match ignores case. Only the first row
            // returned is read.
            return Read(user, "SELECT " + UserColumns + " AND lower(login_name) = lower(@key)", user.LoginName, context);
        }

        /// <summary>
        /// The operations the user's roles allow in a tool.
        /// </summary>
        public virtual List<string> GetToolSecurityDescriptor(User user, string toolName, DataAccessContext context)
        {
            // The container set holds the user, every node above him and every group holding any
            // of these. UNION drops repeated rows, so a cycle among groups ends the recursion.
            // Only enabled roles count.
            const string sql = UserContainers + "SELECT DISTINCT o.operation FROM security_role_tool_operation o " +
                               "JOIN security_role_member m ON m.role_id = o.role_id JOIN security_role r ON r.id = o.role_id " +
                               "WHERE r.tenant_id = @tenant AND r.enabled AND m.user_id IN (SELECT id FROM container) AND o.tool_name = @tool ORDER BY o.operation";
            var operations = new List<string>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "user", user.Id),
                DataAccessHelper.CreateParameter(context, "tool", toolName)))
            {
                while (reader.Read())
                    operations.Add(reader.GetString(0));
            }
            return operations;
        }

        /// <summary>
        /// The operations the user's roles allow on a node: those given on the node or on a node above it.
        /// </summary>
        public virtual List<string> GetOrganizationNodeSecurityDescriptor(User user, Guid nodeId, DataAccessContext context)
        {
            // The cast gives the anchor a uuid type so it unites with parent_id. The chain starts
            // at the node itself, so operations given on it count as well as those above.
            const string sql = UserContainers + ", above (id) AS (SELECT CAST(@node AS uuid) UNION SELECT n.parent_id FROM organization_node n JOIN above a ON n.id = a.id " +
                               "WHERE n.tenant_id = @tenant AND n.parent_id IS NOT NULL) " +
                               "SELECT DISTINCT o.operation FROM security_role_node_operation o JOIN security_role_member m ON m.role_id = o.role_id " +
                               "JOIN security_role r ON r.id = o.role_id WHERE r.tenant_id = @tenant AND r.enabled AND m.user_id IN (SELECT id FROM container) " +
                               "AND o.node_id IN (SELECT id FROM above) ORDER BY o.operation";
            return Organization.OrganizationSql.Read(sql, reader => reader.GetString(0), context, "tenant", TenantId, "user", user.Id, "node", nodeId);
        }

        /// <summary>
        /// Each operation the user holds on a node, with the role and the member of it (the user, a
        /// group or a node above him) that gives it.
        /// </summary>
        public virtual List<NodeOperationTracking> GetNodeOperationTracking(User user, DataAccessContext context)
        {
            // Has no DISTINCT: one row per node, operation, role and granting member, so an
            // operation repeats when several paths give it. Disabled roles are left out.
            const string sql = UserContainers + "SELECT o.node_id, n.name, o.operation, r.id, r.name, m.user_id FROM security_role_node_operation o " +
                               "JOIN security_role_member m ON m.role_id = o.role_id JOIN security_role r ON r.id = o.role_id JOIN organization_node n ON n.id = o.node_id " +
                               "WHERE r.tenant_id = @tenant AND r.enabled AND m.user_id IN (SELECT id FROM container) ORDER BY n.name, o.operation, r.name";
            return Organization.OrganizationSql.Read(sql, reader => new NodeOperationTracking
            {
                NodeId = reader.GetGuid(0),
                NodeName = reader.GetString(1),
                Operation = reader.GetString(2),
                RoleId = reader.GetGuid(3),
                RoleName = reader.GetString(4),
                MemberId = reader.GetGuid(5)
            }, context, "tenant", TenantId, "user", user.Id);
        }

        public virtual List<string> GetPackageSecurityDescriptor(User user, Guid packageId, DataAccessContext context)
        {
            const string sql = UserContainers + "SELECT DISTINCT o.operation FROM security_role_package_operation o JOIN security_role_member m ON m.role_id = o.role_id " +
                               "JOIN security_role r ON r.id = o.role_id WHERE r.tenant_id = @tenant AND r.enabled AND m.user_id IN (SELECT id FROM container) " +
                               "AND o.package_id = @package ORDER BY o.operation";
            return Organization.OrganizationSql.Read(sql, reader => reader.GetString(0), context, "tenant", TenantId, "user", user.Id, "package", packageId);
        }

        /// <summary>
        /// The roles that hold the user, directly or through his nodes and groups.
        /// </summary>
        public virtual List<Guid> GetUserRoles(User user, DataAccessContext context)
        {
            // Unlike the descriptors, this does not filter on enabled, so disabled roles are
            // listed too.
            const string sql = UserContainers + "SELECT DISTINCT m.role_id FROM security_role_member m JOIN security_role r ON r.id = m.role_id " +
                               "WHERE r.tenant_id = @tenant AND m.user_id IN (SELECT id FROM container)";
            return Organization.OrganizationSql.Read(sql, reader => reader.GetGuid(0), context, "tenant", TenantId, "user", user.Id);
        }

        public virtual int GetEnabledUserCount(DataAccessContext context)
        {
            // Convert accepts whichever integer type the provider returns for count.
            return Convert.ToInt32(Organization.OrganizationSql.Scalar("SELECT count(*) FROM app_user WHERE tenant_id = @tenant AND enabled", context, "tenant", TenantId));
        }

        public virtual void Create(User user, DataAccessContext context)
        {
            // A null culture is stored as en-US and an empty calendar id as NULL.
            Organization.OrganizationSql.Execute("INSERT INTO app_user (id, tenant_id, login_name, name, email, password_hash, culture, ui_culture, enabled, node_id, description, calendar_id, ldap_path) " +
                                                 "VALUES (@id, @tenant, @login, @name, @email, @hash, @culture, @uiCulture, @enabled, @node, @description, @calendar, @ldap)", context,
                "id", user.Id, "tenant", TenantId, "login", user.LoginName, "name", user.Name, "email", user.Email, "hash", user.PasswordHash,
                "culture", user.CultureName ?? "en-US", "uiCulture", user.UICultureName ?? "en-US", "enabled", user.Enabled, "node", user.NodeId,
                "description", user.Description, "calendar", user.CalendarId == Guid.Empty ? (object)null : user.CalendarId, "ldap", user.LdapPath);
        }

        public virtual void Update(User user, DataAccessContext context)
        {
            // Leaves password hash, cultures and node untouched; the node changes only through
            // UpdateParentNode.
            Organization.OrganizationSql.Execute("UPDATE app_user SET login_name = @login, name = @name, email = @email, enabled = @enabled, description = @description, " +
                                                 "calendar_id = @calendar, ldap_path = @ldap WHERE tenant_id = @tenant AND id = @id", context,
                "login", user.LoginName, "name", user.Name, "email", user.Email, "enabled", user.Enabled, "description", user.Description,
                "calendar", user.CalendarId == Guid.Empty ? (object)null : user.CalendarId, "ldap", user.LdapPath, "tenant", TenantId, "id", user.Id);
        }

        /// <summary>
        /// Moves the user to his NodeId; an empty one takes him out of the tree.
        /// </summary>
        public virtual void UpdateParentNode(User user, DataAccessContext context)
        {
            // An empty id is written as NULL.
            Organization.OrganizationSql.Execute("UPDATE app_user SET node_id = @node WHERE tenant_id = @tenant AND id = @id", context,
                "node", user.NodeId == Guid.Empty ? (object)null : user.NodeId, "tenant", TenantId, "id", user.Id);
        }

        /// <summary>
        /// Who stands in for the user (with substituted false), or for whom the user stands in.
        /// </summary>
        public virtual List<Substitution> GetSubstitutions(Guid userId, bool substituted, DataAccessContext context)
        {
            // With substituted true the user is matched as substitute; otherwise as the one
            // substituted. Rows come ordered by start.
            string sql = "SELECT user_id, substitute_id, valid_from, valid_to FROM user_substitution WHERE tenant_id = @tenant AND " +
                         (substituted ? "substitute_id" : "user_id") + " = @user ORDER BY valid_from";
            return Organization.OrganizationSql.Read(sql, reader => new Substitution
            {
                UserId = reader.GetGuid(0),
                SubstituteId = reader.GetGuid(1),
                From = DataAccessHelper.ReadDateTimeOffsetAsUTC(reader[2]),
                To = DataAccessHelper.ReadDateTimeOffsetAsUTC(reader[3])
            }, context, "tenant", TenantId, "user", userId);
        }

        public virtual void UpdateSubstitutions(Guid userId, List<Substitution> substitutions, DataAccessContext context)
        {
            // Deleting first makes the list replace what was stored; an empty list removes every
            // substitution.
            Organization.OrganizationSql.Execute("DELETE FROM user_substitution WHERE tenant_id = @tenant AND user_id = @user", context, "tenant", TenantId, "user", userId);
            foreach (Substitution substitution in substitutions)
                Organization.OrganizationSql.Execute("INSERT INTO user_substitution (tenant_id, user_id, substitute_id, valid_from, valid_to) VALUES (@tenant, @user, @substitute, @from, @to)", context,
                    "tenant", TenantId, "user", userId, "substitute", substitution.SubstituteId, "from", substitution.From, "to", substitution.To);
        }

        /// <summary>
        /// Each member's extended properties, by member id.
        /// </summary>
        public virtual Dictionary<Guid, Dictionary<string, string>> GetExtendedProperties(DataAccessContext context)
        {
            // Groups rows by member. A later row with the same name overwrites the earlier value.
            var properties = new Dictionary<Guid, Dictionary<string, string>>();
            foreach (var property in Organization.OrganizationSql.Read("SELECT member_id, name, value FROM member_extended_property WHERE tenant_id = @tenant",
                reader => new { Member = reader.GetGuid(0), Name = reader.GetString(1), Value = Organization.OrganizationSql.String(reader, 2) }, context, "tenant", TenantId))
            {
                if (!properties.ContainsKey(property.Member))
                    properties[property.Member] = new Dictionary<string, string>();
                properties[property.Member][property.Name] = property.Value;
            }
            return properties;
        }

        public virtual void UpdateExtendedProperties(Guid memberId, IDictionary<string, string> properties, DataAccessContext context)
        {
            // Deletes before inserting, as with substitutions, so the dictionary replaces the
            // stored set and an empty one clears it.
            Organization.OrganizationSql.Execute("DELETE FROM member_extended_property WHERE tenant_id = @tenant AND member_id = @member", context, "tenant", TenantId, "member", memberId);
            foreach (KeyValuePair<string, string> property in properties)
                Organization.OrganizationSql.Execute("INSERT INTO member_extended_property (tenant_id, member_id, name, value) VALUES (@tenant, @member, @name, @value)", context,
                    "tenant", TenantId, "member", memberId, "name", property.Key, "value", property.Value);
        }

        /// <summary>
        /// Returns false without touching the user when no row comes back. Otherwise it reads only
        /// the first row and sets the tenant from this adapter. Login, name, cultures and enabled
        /// are read as non-null.
        /// </summary>
        private bool Read(User user, string sql, object key, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "key", key)))
            {
                if (!reader.Read())
                    return false;
                user.Id = reader.GetGuid(0);
                user.TenantId = TenantId;
                user.LoginName = reader.GetString(1);
                user.Name = reader.GetString(2);
                user.Email = reader.IsDBNull(3) ? null : reader.GetString(3);
                user.PasswordHash = reader.IsDBNull(4) ? null : reader.GetString(4);
                user.CultureName = reader.GetString(5);
                user.UICultureName = reader.GetString(6);
                user.Enabled = reader.GetBoolean(7);
                user.NodeId = Organization.OrganizationSql.Guid(reader, 8);
                user.Description = Organization.OrganizationSql.String(reader, 9);
                user.CalendarId = Organization.OrganizationSql.Guid(reader, 10);
                user.LdapPath = Organization.OrganizationSql.String(reader, 11);
                return true;
            }
        }
    }
}
