using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Organization.GroupDataAdapters
{
    /// <summary>
    /// A group's manager and members resolved to users, a member's groups and roles, and the history
    /// of groups' members, roles and managers.
    /// </summary>
    public partial class GroupDataAdapter : IGroupDataAdapter
    {
        /// <summary>
        /// The anchor is the node itself, cast so its type matches organization_node.id in the
        /// union. Each step adds the tenant's nodes whose parent is already in the set. UNION drops
        /// repeated ids, so the recursion also ends if parents loop.
        /// </summary>
        private const string SubTreeUsers = "WITH RECURSIVE subtree (id) AS (SELECT CAST(@node AS uuid) UNION SELECT n.id FROM organization_node n " +
                                            "JOIN subtree s ON n.parent_id = s.id WHERE n.tenant_id = @tenant) ";

        /// <summary>
        /// A fresh adapter on each access, bound to the current TenantId.
        /// </summary>
        private SecurityMemberReferencesDataAdapter History => new SecurityMemberReferencesDataAdapter { TenantId = TenantId };

        public virtual void FillManager(Group securityGroup, DataAccessContext context)
        {
            object manager = OrganizationSql.Scalar("SELECT manager_id FROM app_group WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", securityGroup.Id);
            // Anything that isn't a Guid, such as a NULL column or a missing group, becomes
            // Guid.Empty.
            securityGroup.ManagerId = manager is Guid id ? id : Guid.Empty;
        }

        public virtual void UpdateManagers(Group securityGroup, DataAccessContext context)
        {
            // Guid.Empty is stored as NULL, the reverse of FillManager.
            OrganizationSql.Execute("UPDATE app_group SET manager_id = @manager WHERE tenant_id = @tenant AND id = @id", context,
                "manager", securityGroup.ManagerId == Guid.Empty ? (object)null : securityGroup.ManagerId, "tenant", TenantId, "id", securityGroup.Id);
        }

        public virtual void FillMemberships(OrganizationMember member, DataAccessContext context)
        {
            member.Memberships = GetGroupsWithMember(member.Id, context).Select(group => group.Id).ToList();
        }

        public virtual void FillRoles(OrganizationMember member, DataAccessContext context)
        {
            // Roles are limited to the tenant through security_role, since the join selects
            // nothing tenant-bound from the member table.
            member.Roles = OrganizationSql.Read("SELECT m.role_id FROM security_role_member m JOIN security_role r ON r.id = m.role_id WHERE r.tenant_id = @tenant AND m.user_id = @member",
                reader => reader.GetGuid(0), context, "tenant", TenantId, "member", member.Id);
        }

        public virtual void UpdateRoles(OrganizationMember persistibleObject, DataAccessContext context)
        {
            DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId).UpdateMemberRoles(persistibleObject.Id, persistibleObject.Roles, context);
        }

        public virtual void FillSecurityMembers(Group group, DataAccessContext context)
        {
            FillSecurityMembers(group, null, false, context);
        }

        public virtual void FillSecurityMembers(Group group, bool getOnlyEnabledMembers, DataAccessContext context)
        {
            FillSecurityMembers(group, null, getOnlyEnabledMembers, context);
        }

        public virtual void FillSecurityMembers(Group group, SecurityMemberType? memberType, bool getOnlyEnabledMembers, DataAccessContext context)
        {
            group.Members = GetSecurityMembers(group, memberType, getOnlyEnabledMembers, context);
        }

        /// <summary>
        /// The group's direct members, of one type and enabled when asked.
        /// </summary>
        public virtual List<Guid> GetSecurityMembers(Group group, SecurityMemberType? memberType, bool getOnlyEnabledMembers, DataAccessContext context)
        {
            var nodes = new OrganizationNodeDataAdapter { TenantId = TenantId };
            // Ids that GetMember cannot resolve are dropped, so the result can be shorter than the
            // group_member rows. The type and enabled filters apply after the lookup.
            return OrganizationSql.Read("SELECT member_id FROM group_member WHERE group_id = @id", reader => reader.GetGuid(0), context, "id", group.Id)
                .Select(id => nodes.GetMember(id, context))
                .Where(member => member != null && (!memberType.HasValue || member.MemberType == memberType.Value) && (!getOnlyEnabledMembers || member.Enabled))
                .Select(member => member.Id).ToList();
        }

        public virtual List<SecurityMember> GetGroupsWithMember(SecurityMember member, DataAccessContext context)
        {
            return GetGroupsWithMember(member.Id, context);
        }

        /// <summary>
        /// The group's users; without those it holds only through the nodes among its members when asked.
        /// </summary>
        public virtual List<User> GetGroupUsers(Group group, bool excludeSubNodeMembers, DataAccessContext context)
        {
            if (!excludeSubNodeMembers)
                return GetGroupUsers(group, context);
            List<Guid> members = GetSecurityMembers(group, null, false, context);
            // A user stays if it is a direct member, or a direct user member of one of the direct
            // members. Users reached only through a node, or through deeper nesting, fall out.
            // This runs one query per member for every user.
            return GetGroupUsers(group, context).Where(user => members.Contains(user.Id)
                || members.Any(member => GetSecurityMembers(new Group(member), SecurityMemberType.User, false, context).Contains(user.Id))).ToList();
        }

        /// <summary>
        /// The enabled users of the node and of the nodes below it.
        /// </summary>
        public virtual List<User> ResolveOrganizationNodeMember(Guid nodeId, DataAccessContext context)
        {
            // Only enabled users are returned, ordered by name.
            return OrganizationSql.Read(SubTreeUsers + "SELECT id FROM app_user WHERE tenant_id = @tenant AND enabled AND node_id IN (SELECT id FROM subtree) ORDER BY name",
                reader => new User(reader.GetGuid(0)) { TenantId = TenantId }, context, "node", nodeId, "tenant", TenantId);
        }

        /// <summary>
        /// The users a member stands for: the user himself, a group's users or a node's.
        /// </summary>
        public virtual List<User> ResolveSecurityMember(Guid memberId, DataAccessContext context)
        {
            SecurityMember member = new OrganizationNodeDataAdapter { TenantId = TenantId }.GetMember(memberId, context);
            // An unknown id yields an empty list, not an error.
            if (member == null)
                return new List<User>();
            if (member.MemberType == SecurityMemberType.Group)
                return GetGroupUsers(new Group(memberId), context);
            if (member.MemberType == SecurityMemberType.OrganizationNode)
                return ResolveOrganizationNodeMember(memberId, context);
            // A user, or any type besides group and node, stands for itself and carries only name
            // and enabled state.
            return new List<User> { new User(memberId) { TenantId = TenantId, Name = member.Name, Enabled = member.Enabled } };
        }

        public virtual void CreateHistory(Group group, SecurityRole securityRole, CrudOperation action, Guid userId, DataAccessContext context)
        {
            // Keyed by the role id under "Role". The group's name is recorded as the member name.
            History.CreateHistory("Role", securityRole.Id, new PermissionHistoryResponse { RoleName = securityRole.Name, MemberName = group.Name }, action, userId, context);
        }

        public virtual void CreateHistory(SecurityMember member, Group group, CrudOperation action, Guid userId, DataAccessContext context)
        {
            History.CreateHistory("Group", group.Id, new PermissionHistoryResponse { ItemName = group.Name, MemberName = member.Name }, action, userId, context);
        }

        public virtual void CreateManagerHistory(Group group, SecurityMember securityManager, CrudOperation action, Guid userId, DataAccessContext context)
        {
            History.CreateHistory("Manager", group.Id, new PermissionHistoryResponse { ItemName = group.Name, MemberName = securityManager.Name }, action, userId, context);
        }

        public virtual List<GroupMembershipHistory> GetGroupsHistoryPermissions(DataAccessContext context)
        {
            // Only entries logged as Create count as Added. Every other action reads as a removal.
            return History.GetHistory<GroupPermissionHistoryResponse>("Group", null, context).Select(entry => new GroupMembershipHistory
            {
                Date = entry.Date,
                Group = entry.ItemName,
                UserName = entry.MemberName,
                Added = entry.Action == CrudOperation.Create.ToString(),
                ModifiedBy = entry.ModifiedBy
            }).ToList();
        }
    }
}
