/*
 * Reads and writes a tenant's security roles, their members, and the operations each role may
 * perform on tools, packages and organization nodes, through OrganizationSql with every role query
 * scoped by TenantId. Role rows come from RoleColumns and are turned into objects by ReadRole, so
 * the column list and the reader's indexes must stay in step. Most lookups load the tenant's roles
 * with GetSecurityRoles and then filter them in memory, and the Get*Operations reads feed
 * UsedRoles to turn operation rows into roles. Writes replace whole sets: the old rows for a role
 * and item are deleted, then the new ones are inserted one by one. Permission changes are written
 * and read back as history entries keyed by a kind string and an item id.
 */
using System.Collections.Generic;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Organization.GroupDataAdapters;
using System;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Messages.Security;
using System.Linq;
using System.Data;
using Fennorix.Common;
using Fennorix.DataLayer.Organization;
using Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters;
using Qframework.Common.Exceptions;
using SecurityMember = Fennorix.BusinessLayer.Security.SecurityMember;

namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters
{
    /// <summary>
    /// Represents a data layer component for getting and saving SecurityRoles
    /// </summary>
    public abstract partial class SecurityRoleDataAdapter : GenericDataAdapter<BusinessLayer.Security.SecurityRole>, ISecurityRoleDataAdapter
    {
        /// <summary>
        /// Gets all users authorized by the specified role.
        /// </summary>
        public IEnumerable<User> GetAllAuthorizedUsers(SecurityRole role, DataAccessContext context)
        {
            // The body is an iterator, so none of it runs until the caller enumerates the result,
            // and the context must stay usable for the whole enumeration. Users are not
            // de-duplicated: a user in two member groups, or listed directly and also through a
            // group, is yielded more than once.
            IGroupDataAdapter adapter = DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId);
            bool isEveryone = role.RoleType == SecurityRoleType.Everyone;
            bool isRoleOfGroups = role.RoleType == SecurityRoleType.Groups;

            // An Everyone role yields exactly one User, built from the role and filled by the user
            // adapter, and the member table is not read.
            if (isEveryone)
            {
                User temp = new User(role);
                DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).Fill(temp, context);

                yield return temp;

                yield break;
            }

            // Roles that are neither Everyone nor Groups are resolved through their stored
            // members.
            if (!isRoleOfGroups)
            {
                FillSecurityMembers(role, context);

                foreach (SecurityMember member in role.Members)
                {
                    // User members are yielded as they are; every other member is cast to Group
                    // and expanded into its users.
                    if (member is User)
                    {
                        yield return (User)member;
                        continue;
                    }

                    foreach (User user in adapter.GetGroupUsers((Group)member, context))
                    {
                        yield return user;
                    }
                }

                yield break;
            }
 
            else
            {
                // A Groups role stands for a group built from the role itself, so its users come
                // from that group rather than from the member table.
                Group temp = new Group(role);
                DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId).Fill(temp, context);

                foreach (User user in adapter.GetGroupUsers(temp, context))
                {
                    yield return user;
                }

                yield break;
            }
        }

        /// <summary>
        /// Ends in the tenant filter, so callers append further conditions with AND; the column
        /// order is what ReadRole reads by index, 0 for id through 5 for role_type.
        /// </summary>
        private const string RoleColumns = "SELECT id, name, description, enabled, is_system, role_type FROM security_role WHERE tenant_id = @tenant";

        protected override void FillImplementation(SecurityRole persistibleObject, DataAccessContext context)
        {
            // Reloads the role by id and copies its fields into the given object, so callers keep
            // their own instance; the members are loaded too, which costs a second query.
            List<SecurityRole> roles = OrganizationSql.Read(RoleColumns + " AND id = @id", ReadRole, context, "tenant", TenantId, "id", persistibleObject.Id);
            // No row means the id is unknown in this tenant; the exception carries the id as text.
            if (roles.Count == 0)
                throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.Name = roles[0].Name;
            persistibleObject.Description = roles[0].Description;
            persistibleObject.IsEnabled = roles[0].IsEnabled;
            persistibleObject.IsSystem = roles[0].IsSystem;
            persistibleObject.RoleType = roles[0].RoleType;
            persistibleObject.Members = GetSecurityMembers(persistibleObject, context);
        }

        protected override void DropImplementation(SecurityRole persistibleObject, DataAccessContext context)
        {
            // The member and tool-operation rows are deleted before the role row itself, and only
            // the role row delete is limited to the tenant.
            OrganizationSql.Execute("DELETE FROM security_role_member WHERE role_id = @id", context, "id", persistibleObject.Id);
            OrganizationSql.Execute("DELETE FROM security_role_tool_operation WHERE role_id = @id", context, "id", persistibleObject.Id);
            OrganizationSql.Execute("DELETE FROM security_role WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", persistibleObject.Id);
            // Runs last, after the role's rows are gone, so an overriding adapter still has the
            // role object but no stored role.
            DeleteSecurityPackageOperationHistory(persistibleObject, context);
        }

        /// <summary>
        /// Deletes the role's package and node permission history. The history here names the role
        /// rather than pointing at it, so it stays after the role.
        /// </summary>
        protected virtual void DeleteSecurityPackageOperationHistory(SecurityRole persistibleObject, DataAccessContext context)
        {
        }

        public virtual List<SecurityRole> GetSecurityRoles(bool includeDisabled, bool includeSystemRoles, DataAccessContext context)
        {
            // A true flag makes its OR arm pass every row: includeDisabled false with
            // includeSystemRoles false yields only enabled, non-system roles, while both true
            // yields all of the tenant's roles, sorted by name.
            return OrganizationSql.Read(RoleColumns + " AND (enabled OR @disabled) AND (NOT is_system OR @system) ORDER BY name", ReadRole, context,
                "tenant", TenantId, "disabled", includeDisabled, "system", includeSystemRoles);
        }

        public virtual void Create(SecurityRole role, DataAccessContext context)
        {
            // role_type is stored as the enum's name, which ReadRole parses back.
            OrganizationSql.Execute("INSERT INTO security_role (id, tenant_id, name, description, enabled, is_system, role_type) " +
                                    "VALUES (@id, @tenant, @name, @description, @enabled, @system, @type)", context,
                "id", role.Id, "tenant", TenantId, "name", role.Name, "description", role.Description, "enabled", role.IsEnabled,
                "system", role.IsSystem, "type", role.RoleType.ToString());
            // Members are written after the role row, through the same delete-then-insert that an
            // update uses.
            UpdateMembers(role, context);
        }

        public virtual void Update(SecurityRole role, DataAccessContext context)
        {
            // Only name, description and enabled change here; is_system and role_type keep the
            // values written by Create.
            OrganizationSql.Execute("UPDATE security_role SET name = @name, description = @description, enabled = @enabled WHERE tenant_id = @tenant AND id = @id", context,
                "name", role.Name, "description", role.Description, "enabled", role.IsEnabled, "tenant", TenantId, "id", role.Id);
            UpdateMembers(role, context);
        }

        public virtual void UpdateMembers(SecurityRole role, DataAccessContext context)
        {
            // Replaces the whole member set, so an empty Members list leaves the role with no
            // members. The user_id column holds any member's id, user, group or node alike, which
            // is why GetSecurityMembers looks it up in three tables.
            OrganizationSql.Execute("DELETE FROM security_role_member WHERE role_id = @id", context, "id", role.Id);
            foreach (SecurityMember member in role.Members)
                OrganizationSql.Execute("INSERT INTO security_role_member (role_id, user_id) VALUES (@id, @member)", context, "id", role.Id, "member", member.Id);
        }

        /// <summary>
        /// The role's members as nodes, groups and users.
        /// </summary>
        public virtual List<SecurityMember> GetSecurityMembers(SecurityRole role, DataAccessContext context)
        {
            // Each branch gives its table's rows the same eight columns, with a constant kind
            // value per table and false for is_work_queue where the table has none, so ReadMember
            // can read every row alike; ORDER BY 2 sorts the combined rows by name.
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
            // Direct membership only: a role that holds a group the member belongs to is not
            // returned.
            return OrganizationSql.Read(RoleColumns + " AND id IN (SELECT role_id FROM security_role_member WHERE user_id = @member) ORDER BY name", ReadRole, context,
                "tenant", TenantId, "member", memberId);
        }

        /// <summary>
        /// Makes the member belong directly to these roles of the tenant, and to no other.
        /// </summary>
        public virtual void UpdateMemberRoles(Guid memberId, List<Guid> roleIds, DataAccessContext context)
        {
            // Only the member's rows for this tenant's roles are removed, so its rows for other
            // tenants' roles stay; then one row is inserted per given id, and an empty list leaves
            // the member in no role of this tenant.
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
            // The join on security_role restricts the rows to this tenant's roles; rows come
            // ordered by role id, then operation.
            return GetOperations("SELECT o.role_id, o.operation FROM security_role_tool_operation o JOIN security_role r ON r.id = o.role_id " +
                                 "WHERE r.tenant_id = @tenant AND o.tool_name = @item ORDER BY o.role_id, o.operation", toolName, context);
        }

        public virtual void UpdateToolOperations(string toolName, Guid roleId, List<string> operations, DataAccessContext context)
        {
            // Replaces the role's operations in the tool, so an empty list removes them all.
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
            // Same replace pattern as UpdateToolOperations, for one role on one package.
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
            // Same replace pattern, for one role on one node; UpdateOrganizationNodeSecurityRoles
            // builds the list it is given.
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
            // Not joined to security_role, so the rows are selected by role id alone.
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
            // The LEFT JOIN keeps operations whose node is not found in the tenant; such rows have
            // a NULL name and still carry the node id.
            return OrganizationSql.Read(sql, reader => new KeyValuePair<OrganizationNode, string>(new OrganizationNode(reader.GetGuid(0)) { Name = OrganizationSql.String(reader, 1) },
                reader.GetString(2)), context, "tenant", TenantId, "role", roleId);
        }

        /// <summary>
        /// The log-ons, refused log-ons and log-offs of the tenant's tools in the period, newest first.
        /// </summary>
        public virtual List<ToolLogEntry> GetLogInAttemptsHistory(DataAccessContext context, DateTime from, DateTime to)
        {
            // Both ends of the period are inclusive; event_type holds the enum's name and is
            // parsed back into SessionEventType.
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
            // Shared by the three Get*Operations reads: the SQL passed in must use @tenant and
            // @item, and its first two columns must be the role id and the operation.
            return OrganizationSql.Read(sql, reader => new KeyValuePair<Guid, string>(reader.GetGuid(0), reader.GetString(1)), context, "tenant", TenantId, "item", item);
        }

        private static SecurityRole ReadRole(IDataReader reader)
        {
            // Indexes follow RoleColumns; the description goes through OrganizationSql.String,
            // while the other columns are read directly.
            return new SecurityRole(reader.GetGuid(0))
            {
                Name = reader.GetString(1),
                Description = OrganizationSql.String(reader, 2),
                IsEnabled = reader.GetBoolean(3),
                IsSystem = reader.GetBoolean(4),
                RoleType = GlobalizationHelper.ParseEnum<SecurityRoleType>(reader.GetString(5))
            };
        }

        public virtual bool Exists(SecurityRole role, DataAccessContext context)
        {
            return Exists(role.Id, context);
        }

        public virtual bool Exists(Guid roleId, DataAccessContext context)
        {
            // Any non-null scalar counts as found, which happens when the selected 1 comes back
            // for a row in this tenant.
            return OrganizationSql.Scalar("SELECT 1 FROM security_role WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", roleId) != null;
        }

        public virtual List<SecurityRole> GetRoles(List<Guid> roleIds, DataAccessContext context)
        {
            // Filters all of the tenant's roles, disabled and system ones included, in memory: the
            // result is in name order rather than the order of roleIds, unknown ids are dropped,
            // and a repeated id still yields its role once.
            return GetSecurityRoles(true, true, context).FindAll(role => roleIds.Contains(role.Id));
        }

        public virtual List<SecurityRole> GetRoles(SecurityRoleListConstraints constraints, DataAccessContext context)
        {
            // A null RoleType or an empty FilterName leaves that test out; the name test is a
            // case-insensitive substring match, so FilterName "adm" keeps a role named
            // "Administrators".
            return GetSecurityRoles(constraints.IncludeDisabled, constraints.IncludeSystemRoles, context).FindAll(role =>
                (!constraints.RoleType.HasValue || role.RoleType == constraints.RoleType.Value)
                && (string.IsNullOrEmpty(constraints.FilterName) || role.Name.IndexOf(constraints.FilterName, StringComparison.OrdinalIgnoreCase) >= 0));
        }

        public virtual void FillSecurityMembers(SecurityRole role, DataAccessContext context)
        {
            FillSecurityMembers(role, false, context);
        }

        public virtual void FillSecurityMembers(SecurityRole role, bool getOnlyEnabledMembers, DataAccessContext context)
        {
            // All members are read first, and disabled ones are dropped in memory only when
            // getOnlyEnabledMembers is true.
            role.Members = GetSecurityMembers(role, context).FindAll(member => !getOnlyEnabledMembers || member.Enabled);
        }

        /// <summary>
        /// Fills the role's members in the tenant that tenantId names, in a context of its own.
        /// </summary>
        public void FillSecurityMembers(SecurityRole role, string tenantId)
        {
            // The context is created and disposed here. tenantId must be Guid text, since new Guid
            // throws on any other format, and the work is done by the adapter the factory returns
            // for that tenant, which may differ from this adapter's tenant.
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(new Guid(tenantId)).FillSecurityMembers(role, context);
            }
        }

        /// <summary>
        /// Fills the role's members within the transaction.
        /// </summary>
        public void FillSecurityMembers(SecurityRole role, IDbTransaction ts)
        {
            // The context wraps the transaction's connection and is not disposed here, so the
            // transaction stays with the caller.
            FillSecurityMembers(role, new DataAccessContext(ts.Connection, ts));
        }

        public virtual IEnumerable<User> GetRoleUsers(SecurityRole role, DataAccessContext context)
        {
            return GetAssignedMembersAsUsers(role, context);
        }

        public virtual void FillOrganizationNodeOperationList(SecurityRole role, DataAccessContext context)
        {
            // Only the node id of each pair is kept; the node name read by GetRoleNodeOperations
            // is dropped.
            role.NodeOperations = GetRoleNodeOperations(role.Id, context).ConvertAll(operation => new KeyValuePair<Guid, string>(operation.Key.Id, operation.Value));
        }

        public virtual void FillPackageOperationList(SecurityRole securityRole, DataAccessContext context)
        {
            // Read by role id alone, like GetRoleToolOperations.
            securityRole.PackageOperations = OrganizationSql.Read("SELECT package_id, operation FROM security_role_package_operation WHERE role_id = @role ORDER BY package_id, operation",
                reader => new KeyValuePair<Guid, string>(reader.GetGuid(0), reader.GetString(1)), context, "role", securityRole.Id);
        }

        public virtual void FillPackageOperationListWithPackageName(SecurityRole securityRole, DataAccessContext context)
        {
            FillPackageOperationList(securityRole, context);
            // A fresh dictionary replaces any earlier names.
            securityRole.PackageNames = new Dictionary<Guid, string>();
            // One name query runs per operation row, not per package: a package with several
            // operations is looked up each time and written to the same key, so the dictionary
            // ends with one entry per package.
            foreach (Guid package in securityRole.PackageOperations.ConvertAll(operation => operation.Key))
                securityRole.PackageNames[package] = (string)OrganizationSql.Scalar("SELECT name FROM package WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", package);
        }

        public virtual void FillToolOperationList(SecurityRole securityRole, DataAccessContext context)
        {
            securityRole.ToolOperations = GetRoleToolOperations(securityRole.Id, context);
        }

        /// <summary>
        /// The roles that allow any of the operations (any operation when none is given) on the node.
        /// </summary>
        public virtual List<SecurityRole> GetOrganizationNodeUsedRoles(Guid nodeId, List<string> operationsToRetrieve, DataAccessContext context)
        {
            // A null operationsToRetrieve accepts every operation, so any role with at least one
            // operation on the node is returned.
            return UsedRoles(GetNodeOperations(nodeId, context), operationsToRetrieve, context);
        }

        public virtual List<SecurityRole> GetPackageUsedRoles(Guid packageId, List<string> operationsToRetrieve, DataAccessContext context)
        {
            return UsedRoles(GetPackageOperations(packageId, context), operationsToRetrieve, context);
        }

        public virtual List<SecurityRole> GetToolUsedRoles(string toolName, DataAccessContext context)
        {
            // Passes null, so every role with any operation in the tool is returned.
            return UsedRoles(GetToolOperations(toolName, context), null, context);
        }

        /// <summary>
        /// The roles that allow any of the operations on the node, each with those operations.
        /// </summary>
        public virtual List<SecurityRole> GetOrganizationNodeSecurityRoles(Guid nodeId, List<string> operationsToRetrieve, DataAccessContext context)
        {
            // Filtered here, before UsedRoles, so the same filtered rows supply both the roles and
            // their operations, and UsedRoles gets null. Example: rows (R1, read), (R1, write),
            // (R2, read) with the list [read] return R1 and R2, each with NodeOperations [(nodeId,
            // read)].
            List<KeyValuePair<Guid, string>> operations = GetNodeOperations(nodeId, context).FindAll(o => operationsToRetrieve == null || operationsToRetrieve.Contains(o.Value));
            List<SecurityRole> roles = UsedRoles(operations, null, context);
            // The pairs are rekeyed from role id to nodeId, the shape
            // FillOrganizationNodeOperationList gives NodeOperations.
            roles.ForEach(role => role.NodeOperations = operations.FindAll(o => o.Key == role.Id).ConvertAll(o => new KeyValuePair<Guid, string>(nodeId, o.Value)));
            return roles;
        }

        public virtual List<SecurityRole> GetPackageSecurityRoles(Guid packageId, List<string> operationsToRetrieve, DataAccessContext context)
        {
            List<KeyValuePair<Guid, string>> operations = GetPackageOperations(packageId, context).FindAll(o => operationsToRetrieve == null || operationsToRetrieve.Contains(o.Value));
            List<SecurityRole> roles = UsedRoles(operations, null, context);
            // Keyed by packageId, the shape FillPackageOperationList gives PackageOperations.
            roles.ForEach(role => role.PackageOperations = operations.FindAll(o => o.Key == role.Id).ConvertAll(o => new KeyValuePair<Guid, string>(packageId, o.Value)));
            return roles;
        }

        /// <summary>
        /// Gives each role the operations of the list that its NodeOperations name on the node, and takes
        /// the others of the list from it.
        /// </summary>
        public virtual void UpdateOrganizationNodeSecurityRoles(Guid nodeId, List<SecurityRole> roles, List<string> operationsToUpdate, DataAccessContext context)
        {
            foreach (SecurityRole role in roles)
            {
                // The node's operations are re-read for every role, and the role keeps those of
                // its stored operations that are not in operationsToUpdate. Example: stored read,
                // write, delete with operationsToUpdate [write, delete] keeps [read].
                List<string> kept = GetNodeOperations(nodeId, context).FindAll(o => o.Key == role.Id && !operationsToUpdate.Contains(o.Value)).ConvertAll(o => o.Value);
                // Adds the listed operations that the role's NodeOperations name for this node;
                // continuing the example, NodeOperations holding (nodeId, delete) gives read and
                // delete. Union drops duplicates before the replace.
                UpdateNodeOperations(nodeId, role.Id, kept.Union(role.NodeOperations.FindAll(o => o.Key == nodeId && operationsToUpdate.Contains(o.Value)).ConvertAll(o => o.Value)).ToList(), context);
            }
        }

        public virtual void UpdatePackageSecurityRoles(Guid packageId, List<SecurityRole> roles, List<string> operationsToUpdate, DataAccessContext context)
        {
            foreach (SecurityRole role in roles)
                UpdateSecurityPackageOperations(packageId, role, operationsToUpdate, context);
        }

        /// <summary>
        /// Gives the role the operations of the list that its PackageOperations name on the package,
        /// and takes the others of the list from it.
        /// </summary>
        public virtual void UpdateSecurityPackageOperations(Guid packageId, SecurityRole securityRole, List<string> operationsToDelete, DataAccessContext context)
        {
            // Takes every listed operation off the role for this package first, then inserts back
            // the listed ones that PackageOperations holds for it, leaving operations outside the
            // list as stored. Example: stored read, write with the list [write, delete] and
            // PackageOperations [(packageId, delete)] ends as read, delete.
            DeleteSecurityPackageOperations(packageId, securityRole.Id, operationsToDelete, context);
            foreach (KeyValuePair<Guid, string> operation in securityRole.PackageOperations.FindAll(o => o.Key == packageId && operationsToDelete.Contains(o.Value)))
                OrganizationSql.Execute("INSERT INTO security_role_package_operation (role_id, package_id, operation) VALUES (@role, @package, @operation)", context,
                    "role", securityRole.Id, "package", packageId, "operation", operation.Value);
        }

        /// <summary>
        /// Takes the operations of the list on the package from the role, or from every role.
        /// </summary>
        public virtual void DeleteSecurityPackageOperations(Guid packageId, Guid? securityRoleId, List<string> operationsToUpdate, DataAccessContext context)
        {
            // A null securityRoleId makes "@role IS NULL" true, so the operation is taken from
            // every role of the tenant; one statement runs per operation, and an empty list
            // deletes nothing.
            foreach (string operation in operationsToUpdate)
                OrganizationSql.Execute("DELETE FROM security_role_package_operation WHERE package_id = @package AND operation = @operation AND (role_id = @role OR @role IS NULL) " +
                                        "AND role_id IN (SELECT id FROM security_role WHERE tenant_id = @tenant)", context,
                    "package", packageId, "operation", operation, "role", securityRoleId, "tenant", TenantId);
        }

        public virtual void UpdateToolOperationList(SecurityRole securityRole, string toolName, DataAccessContext context)
        {
            // Only ToolOperations entries keyed by this tool are kept; with none, the role loses
            // all its operations in the tool.
            UpdateToolOperations(toolName, securityRole.Id, securityRole.ToolOperations.FindAll(o => o.Key == toolName).ConvertAll(o => o.Value), context);
        }

        public virtual void UpdateToolSecurityRoles(string toolName, List<SecurityRole> roles, DataAccessContext context)
        {
            roles.ForEach(role => UpdateToolOperationList(role, toolName, context));
        }

        public virtual void CreateHistory(SecurityRole securityRole, SecurityMember securityMember, string memberOperation, bool? isAllowed,
            bool? applyInheritance, CrudOperation action, Guid userId, DataAccessContext context)
        {
            // Node entries are stored under kind "Node" with the member's id as item id;
            // GetNodePermissionHistory reads that kind back by a node's id.
            History.CreateHistory("Node", securityMember.Id, new PermissionHistoryResponse { RoleName = securityRole.Name, ItemName = securityMember.Name, Operation = memberOperation,
                IsAllowed = isAllowed, ApplyInheritance = applyInheritance }, action, userId, context);
        }

        public virtual void CreateHistory(SecurityRole securityRole, PackageBase package, string packageOperation, bool? isAllowed, bool? applyInheritance,
            CrudOperation action, Guid userId, DataAccessContext context)
        {
            // Package entries use kind "Package" and the package id.
            History.CreateHistory("Package", package.Id, new PermissionHistoryResponse { RoleName = securityRole.Name, ItemName = package.Name, Operation = packageOperation,
                IsAllowed = isAllowed, ApplyInheritance = applyInheritance }, action, userId, context);
        }

        public virtual void CreateHistory(SecurityRole securityRole, string toolName, string toolOperation, bool? isAllowed, CrudOperation action, Guid userId, DataAccessContext context)
        {
            // Tool entries carry no item id, so every tool's entries sit under kind "Tool" alone
            // and are told apart by ItemName; ApplyInheritance is left unset.
            History.CreateHistory("Tool", null, new PermissionHistoryResponse { RoleName = securityRole.Name, ItemName = toolName, Operation = toolOperation, IsAllowed = isAllowed },
                action, userId, context);
        }

        public virtual List<RoleMembershipHistory> GetRolPermissionsHistory(DataAccessContext context)
        {
            return ReadHistory<RoleMembershipHistory>("Role", null, context);
        }

        public virtual List<OrganizationNodePermissionHistory> GetNodePermissionHistory(OrganizationNode organizationNode, DataAccessContext context)
        {
            return ReadHistory<OrganizationNodePermissionHistory>("Node", organizationNode.Id, context);
        }

        public virtual List<ToolPermissionHistory> GetToolPermissionHistory(DataAccessContext context)
        {
            return ReadHistory<ToolPermissionHistory>("Tool", null, context);
        }

        public virtual List<ManagerHistory> GetManagerPermissionHistory(DataAccessContext context)
        {
            return ReadHistory<ManagerHistory>("Manager", null, context);
        }

        /// <summary>
        /// A new adapter is built on every access, carrying this adapter's TenantId.
        /// </summary>
        private SecurityMemberReferencesDataAdapter History => new SecurityMemberReferencesDataAdapter { TenantId = TenantId };

        private List<T> ReadHistory<T>(string kind, Guid? itemId, DataAccessContext context) where T : PermissionHistory, new()
        {
            // Entries are stored as PermissionHistoryResponse and copied field by field into the
            // requested type, which the new() constraint lets this method create.
            return History.GetHistory<PermissionHistoryResponse>(kind, itemId, context).ConvertAll(entry => new T
            {
                Date = entry.Date,
                Action = entry.Action,
                ModifiedBy = entry.ModifiedBy,
                RoleName = entry.RoleName,
                MemberName = entry.MemberName,
                ItemName = entry.ItemName,
                Operation = entry.Operation,
                IsAllowed = entry.IsAllowed
            });
        }

        private List<SecurityRole> UsedRoles(List<KeyValuePair<Guid, string>> operations, List<string> operationsToRetrieve, DataAccessContext context)
        {
            // Role ids may repeat, one per operation row, and GetRoles still returns each matching
            // role once.
            return GetRoles(operations.FindAll(o => operationsToRetrieve == null || operationsToRetrieve.Contains(o.Value)).ConvertAll(o => o.Key), context);
        }

        /// <summary>
        /// Fills the role from the stored role whose field (RoleName: the name) holds the role's
        /// value; false when none does.
        /// </summary>
        protected bool GetAllRecordsByField(SecurityRole role, string field)
        {
            // Only the field name RoleName can match: any other field makes the predicate false
            // for every role, so the method returns false. The name comparison ignores case, and
            // disabled and system roles are searched too.
            return FillFirst(role, r => field == "RoleName" && string.Equals(r.Name, role.Name, StringComparison.OrdinalIgnoreCase), true);
        }

        /// <summary>
        /// Fills the role from the first stored role whose name holds the filter (any role when it
        /// is empty), disabled ones too when asked; false when none does.
        /// </summary>
        protected bool GetAllRecords(SecurityRole role, string filter, bool includeDisabled)
        {
            // An empty or null filter matches the first role in name order; otherwise the match is
            // the first name that contains the filter, ignoring case.
            return FillFirst(role, r => string.IsNullOrEmpty(filter) || r.Name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0, includeDisabled);
        }

        private bool FillFirst(SecurityRole role, Predicate<SecurityRole> match, bool includeDisabled)
        {
            // Runs in a context of its own. The search covers system roles in name order, and the
            // first match only supplies the id: the role is then filled again from storage by that
            // id.
            using (var context = new DataAccessContext())
            {
                SecurityRole found = GetSecurityRoles(includeDisabled, true, context).Find(match);
                if (found == null)
                    return false;
                role.Id = found.Id;
                Fill(role, context);
                return true;
            }
        }
    }
}
