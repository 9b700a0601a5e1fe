using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Organization;
using Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Security.SecurityMemberDataAdapters
{
    /// <summary>
    /// The tenant's users, groups and nodes as security members: found by id, name or login name,
    /// their containers, managers and the members they manage, over the organization tree's tables.
    /// </summary>
    public class SecurityMemberDataAdapter : GenericDataAdapter<SecurityMember>, ISecurityMemberDataAdapter
    {
        /// <summary>
        /// Each access builds a new adapter with the current TenantId, so a later change to
        /// TenantId is picked up.
        /// </summary>
        private OrganizationNodeDataAdapter Nodes => new OrganizationNodeDataAdapter { TenantId = TenantId };

        protected override void FillImplementation(SecurityMember persistibleObject, DataAccessContext context)
        {
            SecurityMember member = Nodes.GetMember(persistibleObject.Id, context) ?? throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.Name = member.Name;
            persistibleObject.Description = member.Description;
            persistibleObject.Enabled = member.Enabled;
            persistibleObject.LdapPath = member.LdapPath;
            persistibleObject.MemberType = member.MemberType;
            persistibleObject.ParentNodeId = member.ParentNodeId;
        }

        /// <summary>
        /// Members are dropped through the adapter of their kind.
        /// </summary>
        protected override void DropImplementation(SecurityMember persistibleObject, DataAccessContext context)
        {
            // This always throws. The member type only names the kind in the message.
            throw new NotSupportedException(persistibleObject.MemberType.ToString());
        }

        public virtual bool Exists(ITemplateRoleMember rolMember, DataAccessContext context)
        {
            return Nodes.GetMember(rolMember.Id, context) != null;
        }

        /// <summary>
        /// The nodes above the member and the groups that hold it or any of them, at any depth.
        /// </summary>
        public virtual List<SecurityMember> GetMemberContainers(SecurityMember member, DataAccessContext context)
        {
            // Starting from the member, the query climbs to whatever holds it: groups holding it,
            // the node of a user or group, and a node's parent. UNION rather than UNION ALL drops
            // ids already found, so a cycle of groups still ends. For example, a user in node N
            // under root R, and held by group G, gives N, R, G and G's node. The member itself is
            // left out.
            const string sql = "WITH RECURSIVE container (id) AS (SELECT CAST(@member AS uuid) " +
                               "UNION SELECT held.holder FROM container c JOIN (SELECT group_id AS holder, member_id AS id FROM group_member " +
                               "UNION ALL SELECT node_id, id FROM app_user WHERE tenant_id = @tenant UNION ALL SELECT node_id, id FROM app_group WHERE tenant_id = @tenant " +
                               "UNION ALL SELECT parent_id, id FROM organization_node WHERE tenant_id = @tenant) held ON held.id = c.id WHERE held.holder IS NOT NULL) " +
                               "SELECT id FROM container WHERE id <> @member";
            return GetMembers(OrganizationSql.Read(sql, reader => reader.GetGuid(0), context, "member", member.Id, "tenant", TenantId), false, context);
        }

        /// <summary>
        /// The nodes and groups the member manages.
        /// </summary>
        public virtual List<SecurityMember> GetMemberManagedMembers(SecurityMember member, DataAccessContext context)
        {
            // UNION returns an id only once, even if it appears in both tables.
            return GetMembers(OrganizationSql.Read("SELECT id FROM organization_node WHERE tenant_id = @tenant AND manager_id = @member " +
                                                   "UNION SELECT id FROM app_group WHERE tenant_id = @tenant AND manager_id = @member",
                reader => reader.GetGuid(0), context, "tenant", TenantId, "member", member.Id), false, context);
        }

        /// <summary>
        /// The managers of the member's group (a group) and of the nodes above it, nearest first.
        /// </summary>
        public virtual List<SecurityMember> GetMemberManagers(SecurityMember member, bool onlyEnabled, DataAccessContext context)
        {
            // The group's manager comes first, then each node's manager while walking up. Distinct
            // keeps the first occurrence, so the order stays nearest first. For example, group
            // manager A, node manager A and parent manager B give A, B.
            var managers = new List<Guid>();
            object groupManager = OrganizationSql.Scalar("SELECT manager_id FROM app_group WHERE tenant_id = @tenant AND id = @member", context, "tenant", TenantId, "member", member.Id);
            if (groupManager is Guid manager)
                managers.Add(manager);
            // The walk stops as soon as GetNode yields null.
            for (OrganizationNode node = GetMemberParents(member, context); node != null; node = Nodes.GetNode(node.ParentNodeId, context))
            {
                if (OrganizationSql.Scalar("SELECT manager_id FROM organization_node WHERE tenant_id = @tenant AND id = @node", context, "tenant", TenantId, "node", node.Id) is Guid nodeManager)
                    managers.Add(nodeManager);
            }
            // A member is never listed as its own manager.
            return GetMembers(managers.Distinct().Where(id => id != member.Id).ToList(), onlyEnabled, context);
        }

        /// <summary>
        /// The node that holds the member; null for the root node.
        /// </summary>
        public virtual OrganizationNode GetMemberParents(SecurityMember member, DataAccessContext context)
        {
            SecurityMember stored = Nodes.GetMember(member.Id, context);
            // An empty ParentNodeId marks the root, which has no parent.
            return stored == null || stored.ParentNodeId == Guid.Empty ? null : Nodes.GetNode(stored.ParentNodeId, context);
        }

        public virtual List<SecurityMember> GetMembers(List<Guid> memberIds, bool onlyEnabled, DataAccessContext context)
        {
            return GetMembers(memberIds, onlyEnabled, false, false, context);
        }

        public virtual List<SecurityMember> GetMembers(List<Guid> memberIds, bool onlyEnabled, bool excludeNodes, DataAccessContext context)
        {
            return GetMembers(memberIds, onlyEnabled, excludeNodes, false, context);
        }

        /// <summary>
        /// The members of the ids that the tenant holds; the system members are the nodes that hold
        /// the tree (the root).
        /// </summary>
        public virtual List<SecurityMember> GetMembers(List<Guid> memberIds, bool onlyEnabled, bool excludeNodes, bool excludeSystemMembers, DataAccessContext context)
        {
            // Order follows memberIds. Ids the tenant lacks are dropped, duplicates stay, and a
            // system member is one whose ParentNodeId is empty.
            return memberIds.Select(id => Nodes.GetMember(id, context)).Where(member => member != null && (!onlyEnabled || member.Enabled)
                && (!excludeNodes || member.MemberType != SecurityMemberType.OrganizationNode)
                && (!excludeSystemMembers || member.ParentNodeId != Guid.Empty)).ToList();
        }

        public virtual List<SecurityMember> GetMembers(SecurityMemberListConstraints constraints, DataAccessContext context)
        {
            // All members are loaded, then filtered in memory. A MaxCount of zero or less means no
            // limit.
            IEnumerable<SecurityMember> members = Nodes.GetMembers(context).Where(member => (!constraints.OnlyEnabled || member.Enabled)
                && (!constraints.MemberType.HasValue || member.MemberType == constraints.MemberType.Value)
                && (string.IsNullOrEmpty(constraints.Name) || Matches(member.Name, constraints.Name, constraints.UseLike)));
            return (constraints.MaxCount > 0 ? members.Take(constraints.MaxCount) : members).ToList();
        }

        public virtual List<SecurityMember> GetMembersByLoginName(string loginName, bool useLike, DataAccessContext context)
        {
            // Both sides are lowered, so the match ignores case. With useLike, the name is wrapped
            // in % to match any part.
            List<Guid> users = OrganizationSql.Read("SELECT id FROM app_user WHERE tenant_id = @tenant AND lower(login_name) LIKE lower(@login) ORDER BY login_name",
                reader => reader.GetGuid(0), context, "tenant", TenantId, "login", useLike ? "%" + loginName + "%" : loginName);
            return GetMembers(users, false, context);
        }

        public virtual List<SecurityMember> GetMembersByLoginOrName(string loginName, bool useLike, int amount, DataAccessContext context)
        {
            return Nodes.GetMembersByLoginOrName(loginName, useLike, amount, context);
        }

        public virtual List<SecurityMember> GetMembersByName(string name, bool useLike, DataAccessContext context)
        {
            return GetMembers(new SecurityMemberListConstraints { Name = name, UseLike = useLike }, context);
        }

        /// <summary>
        /// The direct members of the nodes and groups the member manages.
        /// </summary>
        public virtual List<SecurityMember> GetMemberSupervisedItems(SecurityMember member, bool onlyEnabled, DataAccessContext context)
        {
            var groups = new Organization.GroupDataAdapters.GroupDataAdapter { TenantId = TenantId };
            // Group members pass through GetMembers, which applies the tenant and enabled filters.
            // The member itself is removed, and each id keeps its first entry.
            return GetMemberManagedMembers(member, context).SelectMany(managed => managed.MemberType == SecurityMemberType.Group
                    ? GetMembers(groups.GetSecurityMembers(new Group(managed.Id), null, onlyEnabled, context), onlyEnabled, context)
                    : Nodes.GetSecurityMembers(new OrganizationNode(managed.Id), onlyEnabled, context))
                .Where(item => item.Id != member.Id).GroupBy(item => item.Id).Select(item => item.First()).ToList();
        }

        /// <summary>
        /// The members the member supervises, and those below the nodes among them, at any depth.
        /// </summary>
        public virtual List<SecurityMember> GetMemberSupervisedItemsRecursive(SecurityMember member, bool onlyEnabled, DataAccessContext context)
        {
            var items = GetMemberSupervisedItems(member, onlyEnabled, context);
            // Count is read on every pass, so nodes appended during the loop are expanded too. The
            // All check keeps known ids out, so the loop ends.
            for (int i = 0; i < items.Count; i++)
                if (items[i].MemberType == SecurityMemberType.OrganizationNode)
                    items.AddRange(Nodes.GetSecurityMembers(new OrganizationNode(items[i].Id), onlyEnabled, context).Where(item => items.All(known => known.Id != item.Id)));
            return items;
        }

        public virtual List<PackagePermissionHistory> GetPackagePermissionHistory(DataAccessContext context)
        {
            return new SecurityMemberReferencesDataAdapter { TenantId = TenantId }.GetHistory<PackagePermissionHistoryResponse>("Package", null, context).Select(entry => new PackagePermissionHistory
            {
                Date = entry.Date,
                RoleName = entry.RoleName,
                PackageName = entry.ItemName,
                Operation = entry.Operation,
                Action = entry.Action,
                ModifiedBy = entry.ModifiedBy
            }).ToList();
        }

        public virtual List<SubstitutionHistory> GetSubstitutionHistory(DataAccessContext context)
        {
            // For substitutions, the entry's Operation carries the Period.
            return new SecurityMemberReferencesDataAdapter { TenantId = TenantId }.GetHistory<SustituteHistoryResponse>("Substitute", null, context).Select(entry => new SubstitutionHistory
            {
                Date = entry.Date,
                UserName = entry.MemberName,
                SubstituteName = entry.ItemName,
                Period = entry.Operation,
                Action = entry.Action,
                ModifiedBy = entry.ModifiedBy
            }).ToList();
        }

        private static bool Matches(string name, string filter, bool useLike)
        {
            // The like form checks containment, and the other checks equality. Both ignore case,
            // ordinally.
            return useLike ? name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0 : string.Equals(name, filter, StringComparison.OrdinalIgnoreCase);
        }
    }
}
