using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Fennorix.DataLayer.Organization;
using Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using SecurityMember = Fennorix.BusinessLayer.Security.SecurityMember;

namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters
{
    /// <summary>
    /// A tenant's security roles in portable SQL: the roles, their members (users, groups, nodes)
    /// and the operations they allow in tools, on packages (by package id) and on organization
    /// nodes (by node id).
    /// </summary>
    public partial class SecurityRoleDataAdapter : GenericDataAdapter<SecurityRole>
    {
        private const string RoleColumns = "SELECT id, name, description, enabled, is_system, role_type FROM security_role WHERE tenant_id = @tenant";

        protected override void FillImplementation(SecurityRole persistibleObject, DataAccessContext context)
        {
            List<SecurityRole> roles = OrganizationSql.Read(RoleColumns + " AND id = @id", ReadRole, context, "tenant", TenantId, "id", persistibleObject.Id);
            if (roles.Count == 0)
                throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.Name = roles[0].Name;
            persistibleObject.Description = roles[0].Description;
            persistibleObject.Enabled = roles[0].Enabled;
            persistibleObject.IsSystem = roles[0].IsSystem;
            persistibleObject.RoleType = roles[0].RoleType;
            persistibleObject.Members = OrganizationSql.Read("SELECT user_id FROM security_role_member WHERE role_id = @id", reader => reader.GetGuid(0), context,
                "id", persistibleObject.Id);
        }

        protected override void DropImplementation(SecurityRole persistibleObject, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM security_role_member WHERE role_id = @id", context, "id", persistibleObject.Id);
            OrganizationSql.Execute("DELETE FROM security_role_tool_operation WHERE role_id = @id", context, "id", persistibleObject.Id);
            OrganizationSql.Execute("DELETE FROM security_role WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", persistibleObject.Id);
        }

        public virtual List<SecurityRole> GetSecurityRoles(bool includeDisabled, bool includeSystemRoles, DataAccessContext context)
        {
            return OrganizationSql.Read(RoleColumns + " AND (enabled OR @disabled) AND (NOT is_system OR @system) ORDER BY name", ReadRole, context,
                "tenant", TenantId, "disabled", includeDisabled, "system", includeSystemRoles);
        }

        public virtual void Create(SecurityRole role, DataAccessContext context)
        {
            OrganizationSql.Execute("INSERT INTO security_role (id, tenant_id, name, description, enabled, is_system, role_type) " +
                                    "VALUES (@id, @tenant, @name, @description, @enabled, @system, @type)", context,
                "id", role.Id, "tenant", TenantId, "name", role.Name, "description", role.Description, "enabled", role.Enabled,
                "system", role.IsSystem, "type", role.RoleType.ToString());
            UpdateMembers(role, context);
        }

        public virtual void Update(SecurityRole role, DataAccessContext context)
        {
            OrganizationSql.Execute("UPDATE security_role SET name = @name, description = @description, enabled = @enabled WHERE tenant_id = @tenant AND id = @id", context,
                "name", role.Name, "description", role.Description, "enabled", role.Enabled, "tenant", TenantId, "id", role.Id);
            UpdateMembers(role, context);
        }

        public virtual void UpdateMembers(SecurityRole role, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM security_role_member WHERE role_id = @id", context, "id", role.Id);
            foreach (Guid member in role.Members)
                OrganizationSql.Execute("INSERT INTO security_role_member (role_id, user_id) VALUES (@id, @member)", context, "id", role.Id, "member", member);
        }

        /// <summary>
        /// The role's members as nodes, groups and users.
        /// </summary>
        public virtual List<SecurityMember> GetSecurityMembers(SecurityRole role, DataAccessContext context)
        {
            const string sql =
                "SELECT id, name, description, enabled, ldap_path, 4 AS kind, is_work_queue, parent_id FROM organization_node WHERE tenant_id = @tenant AND id IN (SELECT user_id FROM security_role_member WHERE role_id = @role) " +
                "UNION ALL SELECT id, name, description, enabled, ldap_path, 2, false, node_id FROM app_group WHERE tenant_id = @tenant AND id IN (SELECT user_id FROM security_role_member WHERE role_id = @role) " +
                "UNION ALL SELECT id, name, description, enabled, ldap_path, 1, false, node_id FROM app_user WHERE tenant_id = @tenant AND id IN (SELECT user_id FROM security_role_member WHERE role_id = @role) " +
                "ORDER BY 2";
            return OrganizationSql.Read(sql, OrganizationNodeDataAdapter.ReadMember, context, "tenant", TenantId, "role", role.Id);
        }

        /// <summary>
        /// The roles that hold the member directly.
        /// </summary>
        public virtual List<SecurityRole> GetRolesWithMember(Guid memberId, DataAccessContext context)
        {
            return OrganizationSql.Read(RoleColumns + " AND id IN (SELECT role_id FROM security_role_member WHERE user_id = @member) ORDER BY name", ReadRole, context,
                "tenant", TenantId, "member", memberId);
        }

        /// <summary>
        /// Makes the member belong directly to these roles of the tenant, and to no other.
        /// </summary>
        public virtual void UpdateMemberRoles(Guid memberId, List<Guid> roleIds, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM security_role_member WHERE user_id = @member AND role_id IN (SELECT id FROM security_role WHERE tenant_id = @tenant)", context,
                "member", memberId, "tenant", TenantId);
            foreach (Guid role in roleIds)
                OrganizationSql.Execute("INSERT INTO security_role_member (role_id, user_id) VALUES (@role, @member)", context, "role", role, "member", memberId);
        }

        /// <summary>
        /// Each role's operations in a tool, as role id and operation pairs.
        /// </summary>
        public virtual List<KeyValuePair<Guid, string>> GetToolOperations(string toolName, DataAccessContext context)
        {
            return GetOperations("SELECT o.role_id, o.operation FROM security_role_tool_operation o JOIN security_role r ON r.id = o.role_id " +
                                 "WHERE r.tenant_id = @tenant AND o.tool_name = @item ORDER BY o.role_id, o.operation", toolName, context);
        }

        public virtual void UpdateToolOperations(string toolName, Guid roleId, List<string> operations, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM security_role_tool_operation WHERE role_id = @role AND tool_name = @item", context, "role", roleId, "item", toolName);
            foreach (string operation in operations)
                OrganizationSql.Execute("INSERT INTO security_role_tool_operation (role_id, tool_name, operation) VALUES (@role, @item, @operation)", context,
                    "role", roleId, "item", toolName, "operation", operation);
        }

        public virtual List<KeyValuePair<Guid, string>> GetPackageOperations(Guid packageId, DataAccessContext context)
        {
            return GetOperations("SELECT o.role_id, o.operation FROM security_role_package_operation o JOIN security_role r ON r.id = o.role_id " +
                                 "WHERE r.tenant_id = @tenant AND o.package_id = @item ORDER BY o.role_id, o.operation", packageId, context);
        }

        public virtual void UpdatePackageOperations(Guid packageId, Guid roleId, List<string> operations, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM security_role_package_operation WHERE role_id = @role AND package_id = @item", context, "role", roleId, "item", packageId);
            foreach (string operation in operations)
                OrganizationSql.Execute("INSERT INTO security_role_package_operation (role_id, package_id, operation) VALUES (@role, @item, @operation)", context,
                    "role", roleId, "item", packageId, "operation", operation);
        }

        public virtual List<KeyValuePair<Guid, string>> GetNodeOperations(Guid nodeId, DataAccessContext context)
        {
            return GetOperations("SELECT o.role_id, o.operation FROM security_role_node_operation o JOIN security_role r ON r.id = o.role_id " +
                                 "WHERE r.tenant_id = @tenant AND o.node_id = @item ORDER BY o.role_id, o.operation", nodeId, context);
        }

        public virtual void UpdateNodeOperations(Guid nodeId, Guid roleId, List<string> operations, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM security_role_node_operation WHERE role_id = @role AND node_id = @item", context, "role", roleId, "item", nodeId);
            foreach (string operation in operations)
                OrganizationSql.Execute("INSERT INTO security_role_node_operation (role_id, node_id, operation) VALUES (@role, @item, @operation)", context,
                    "role", roleId, "item", nodeId, "operation", operation);
        }

        /// <summary>
        /// The role's operations in each tool, as tool name and operation pairs.
        /// </summary>
        public virtual List<KeyValuePair<string, string>> GetRoleToolOperations(Guid roleId, DataAccessContext context)
        {
            return OrganizationSql.Read("SELECT tool_name, operation FROM security_role_tool_operation WHERE role_id = @role ORDER BY tool_name, operation",
                reader => new KeyValuePair<string, string>(reader.GetString(0), reader.GetString(1)), context, "role", roleId);
        }

        /// <summary>
        /// The role's operations on each node, as the node and the operation.
        /// </summary>
        public virtual List<KeyValuePair<OrganizationNode, string>> GetRoleNodeOperations(Guid roleId, DataAccessContext context)
        {
            const string sql = "SELECT o.node_id, n.name, o.operation FROM security_role_node_operation o " +
                               "LEFT JOIN organization_node n ON n.id = o.node_id AND n.tenant_id = @tenant WHERE o.role_id = @role ORDER BY n.name, o.operation";
            return OrganizationSql.Read(sql, reader => new KeyValuePair<OrganizationNode, string>(new OrganizationNode(reader.GetGuid(0)) { Name = OrganizationSql.String(reader, 1) },
                reader.GetString(2)), context, "tenant", TenantId, "role", roleId);
        }

        /// <summary>
        /// The log-ons, refused log-ons and log-offs of the tenant's tools in the period, newest first.
        /// </summary>
        public virtual List<ToolLogEntry> GetLogInAttemptsHistory(DataAccessContext context, DateTime from, DateTime to)
        {
            return OrganizationSql.Read("SELECT session_id, user_id, tool_name, tool_version, event_type, logged_at FROM tool_log_entry " +
                                        "WHERE tenant_id = @tenant AND logged_at >= @from AND logged_at <= @to ORDER BY logged_at DESC", reader => new ToolLogEntry
            {
                SessionId = OrganizationSql.Guid(reader, 0),
                UserId = OrganizationSql.Guid(reader, 1),
                ToolName = OrganizationSql.String(reader, 2),
                ToolVersion = OrganizationSql.String(reader, 3),
                EventType = GlobalizationHelper.ParseEnum<SessionEventType>(reader.GetString(4)),
                Timestamp = reader.GetDateTime(5)
            }, context, "tenant", TenantId, "from", from, "to", to);
        }

        private List<KeyValuePair<Guid, string>> GetOperations(string sql, object item, DataAccessContext context)
        {
            return OrganizationSql.Read(sql, reader => new KeyValuePair<Guid, string>(reader.GetGuid(0), reader.GetString(1)), context, "tenant", TenantId, "item", item);
        }

        private static SecurityRole ReadRole(IDataReader reader)
        {
            return new SecurityRole(reader.GetGuid(0))
            {
                Name = reader.GetString(1),
                Description = OrganizationSql.String(reader, 2),
                Enabled = reader.GetBoolean(3),
                IsSystem = reader.GetBoolean(4),
                RoleType = GlobalizationHelper.ParseEnum<SecurityRoleType>(reader.GetString(5))
            };
        }
    }
}
