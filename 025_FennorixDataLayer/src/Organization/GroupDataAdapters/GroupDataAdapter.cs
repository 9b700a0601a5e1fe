using Fennorix.BusinessLayer.Security;
using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Organization.GroupDataAdapters
{
    /// <summary>
    /// A tenant's groups and their members in portable SQL.
    /// </summary>
    public partial class GroupDataAdapter : GenericDataAdapter<Group>
    {
        protected override void FillImplementation(Group persistibleObject, DataAccessContext context)
        {
            // The literals 2 and false fill the ordinals ReadMember expects there, so groups can
            // share the member reader.
            const string sql = "SELECT id, name, description, enabled, ldap_path, 2, false, node_id FROM app_group WHERE tenant_id = @tenant AND id = @id";
            List<SecurityMember> groups = OrganizationSql.Read(sql, OrganizationNodeDataAdapters.OrganizationNodeDataAdapter.ReadMember, context,
                "tenant", TenantId, "id", persistibleObject.Id);
            if (groups.Count == 0)
                throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.Name = groups[0].Name;
            persistibleObject.Description = groups[0].Description;
            persistibleObject.Enabled = groups[0].Enabled;
            persistibleObject.LdapPath = groups[0].LdapPath;
            persistibleObject.ParentNodeId = groups[0].ParentNodeId;
            // Member ids are read raw here, without GetSecurityMembers' resolution or enabled
            // filter.
            persistibleObject.Members = OrganizationSql.Read("SELECT member_id FROM group_member WHERE group_id = @id", reader => reader.GetGuid(0), context,
                "id", persistibleObject.Id);
        }

        protected override void DropImplementation(Group persistibleObject, DataAccessContext context)
        {
            // The rows where this group is a member of other groups go before the group row
            // itself.
            RemoveMember(persistibleObject.Id, context);
            OrganizationSql.Execute("DELETE FROM app_group WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", persistibleObject.Id);
        }

        public virtual void Create(Group group, DataAccessContext context)
        {
            OrganizationSql.Execute("INSERT INTO app_group (id, tenant_id, node_id, name, description, enabled, ldap_path) " +
                                    "VALUES (@id, @tenant, @node, @name, @description, @enabled, @ldap)", context,
                "id", group.Id, "tenant", TenantId, "node", group.ParentNodeId, "name", group.Name, "description", group.Description,
                "enabled", group.Enabled, "ldap", group.LdapPath);
            // Members must not be null, or the foreach in UpdateSecurityMembers throws after the
            // row is inserted.
            UpdateSecurityMembers(group, context);
        }

        public virtual void Update(Group group, DataAccessContext context)
        {
            // node_id is not touched here. Moving a group goes through UpdateParentNode.
            OrganizationSql.Execute("UPDATE app_group SET name = @name, description = @description, enabled = @enabled, ldap_path = @ldap WHERE tenant_id = @tenant AND id = @id", context,
                "name", group.Name, "description", group.Description, "enabled", group.Enabled, "ldap", group.LdapPath, "tenant", TenantId, "id", group.Id);
            UpdateSecurityMembers(group, context);
        }

        /// <summary>
        /// Takes the member out of every group.
        /// </summary>
        public virtual void RemoveMember(Guid memberId, DataAccessContext context)
        {
            // Not scoped to a tenant or group. Every group_member row naming this member is
            // deleted.
            OrganizationSql.Execute("DELETE FROM group_member WHERE member_id = @id", context, "id", memberId);
        }

        public virtual void UpdateParentNode(Group group, DataAccessContext context)
        {
            OrganizationSql.Execute("UPDATE app_group SET node_id = @node WHERE tenant_id = @tenant AND id = @id", context,
                "node", group.ParentNodeId, "tenant", TenantId, "id", group.Id);
        }

        public virtual void UpdateSecurityMembers(Group group, DataAccessContext context)
        {
            // Replace-all: every row of the group is deleted and each id reinserted. An empty
            // Members list leaves the group with no members.
            OrganizationSql.Execute("DELETE FROM group_member WHERE group_id = @id", context, "id", group.Id);
            foreach (Guid member in group.Members)
                OrganizationSql.Execute("INSERT INTO group_member (group_id, member_id) VALUES (@id, @member)", context, "id", group.Id, "member", member);
        }

        /// <summary>
        /// The users a group holds, directly or through its member groups and nodes.
        /// </summary>
        public virtual List<User> GetGroupUsers(Group group, DataAccessContext context)
        {
            // The walk starts from the group's direct members. It then follows holder-to-held
            // edges: group_member rows (group to member) and the tenant's organization_node rows
            // (parent to child). A user counts if its own id or its node_id is reached. Example: G
            // holds node N, N is parent of M, and user U has node_id M, so U is returned. UNION
            // stops on repeats.
            const string sql =
                "WITH RECURSIVE member (id) AS (SELECT member_id FROM group_member WHERE group_id = @id " +
                "UNION SELECT held.id FROM member m JOIN (SELECT group_id AS holder, member_id AS id FROM group_member " +
                "UNION ALL SELECT parent_id, id FROM organization_node WHERE tenant_id = @tenant) held ON held.holder = m.id) " +
                "SELECT u.id, u.login_name, u.name, u.email, u.enabled FROM app_user u " +
                "WHERE u.tenant_id = @tenant AND (u.id IN (SELECT id FROM member) OR u.node_id IN (SELECT id FROM member)) ORDER BY u.name";
            return OrganizationSql.Read(sql, reader => new User(reader.GetGuid(0))
            {
                TenantId = TenantId,
                LoginName = reader.GetString(1),
                Name = reader.GetString(2),
                Email = OrganizationSql.String(reader, 3),
                Enabled = reader.GetBoolean(4)
            }, context, "id", group.Id, "tenant", TenantId);
        }

        /// <summary>
        /// The groups that hold the member directly.
        /// </summary>
        public virtual List<SecurityMember> GetGroupsWithMember(Guid memberId, DataAccessContext context)
        {
            // Only direct membership. Groups that hold the member through another group or node
            // are not listed.
            const string sql = "SELECT g.id, g.name, g.description, g.enabled, g.ldap_path, 2, false, g.node_id FROM app_group g " +
                               "JOIN group_member gm ON gm.group_id = g.id WHERE g.tenant_id = @tenant AND gm.member_id = @member ORDER BY g.name";
            return OrganizationSql.Read(sql, OrganizationNodeDataAdapters.OrganizationNodeDataAdapter.ReadMember, context, "tenant", TenantId, "member", memberId);
        }
    }
}
