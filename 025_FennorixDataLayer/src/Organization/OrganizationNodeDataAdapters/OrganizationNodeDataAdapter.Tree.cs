using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters
{
    /// <summary>
    /// A node's members, sub-nodes and work queue permissions, the nodes below it, the organization's
    /// log and the history of the tree.
    /// </summary>
    public partial class OrganizationNodeDataAdapter : IOrganizationNodeDataAdapter
    {
        /// <summary>
        /// Appended text must start with AND or ORDER BY. Ordinals are those ReadLogEntry reads.
        /// </summary>
        private const string LogColumns = "SELECT node_id, source, action_name, user_id, ip_address, mac_address, member_id, member_name, logged_at " +
                                          "FROM organization_node_log WHERE tenant_id = @tenant";

        private SecurityMemberReferencesDataAdapter History => new SecurityMemberReferencesDataAdapter { TenantId = TenantId };

        public virtual void FillParentNode(OrganizationMember securityGroup, DataAccessContext context)
        {
            // An id GetMember cannot resolve leaves ParentNodeId as Guid.Empty.
            securityGroup.ParentNodeId = GetMember(securityGroup.Id, context)?.ParentNodeId ?? Guid.Empty;
        }

        /// <summary>
        /// Moves the user, group or node (by its MemberType) under its ParentNodeId.
        /// </summary>
        public virtual void UpdateParentNode(OrganizationMember persistibleObject, DataAccessContext context)
        {
            // The table and column are chosen from MemberType. Anything not a User or Group is
            // treated as a node and moved through parent_id. Only these fixed fragments are
            // concatenated into the SQL.
            string table = persistibleObject.MemberType == SecurityMemberType.User ? "app_user SET node_id"
                : persistibleObject.MemberType == SecurityMemberType.Group ? "app_group SET node_id" : "organization_node SET parent_id";
            OrganizationSql.Execute("UPDATE " + table + " = @parent WHERE tenant_id = @tenant AND id = @id", context,
                "parent", persistibleObject.ParentNodeId, "tenant", TenantId, "id", persistibleObject.Id);
        }

        public virtual void FillSecurityMembers(OrganizationNode node, SecurityMemberType? memberType, bool getOnlyEnabledMembers, DataAccessContext context)
        {
            // The type filter applies after GetSecurityMembers has applied the enabled filter.
            node.Members = GetSecurityMembers(node, getOnlyEnabledMembers, context).Where(member => !memberType.HasValue || member.MemberType == memberType.Value).ToList();
        }

        public virtual void FillSubNodes(OrganizationNode node, DataAccessContext context)
        {
            FillSubNodes(node, context, false);
        }

        public virtual void FillWorkQueuePermissions(OrganizationNode node, DataAccessContext context)
        {
            node.WorkQueuePermissions = DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId).GetNodeOperations(node.Id, context);
        }

        public virtual List<OrganizationNodeLogEntry> GetLogEntries(OrganizationNode organizationNode, DataAccessContext context)
        {
            // Newest first. id breaks ties between entries with the same logged_at.
            return OrganizationSql.Read(LogColumns + " AND node_id = @id ORDER BY logged_at DESC, id DESC", ReadLogEntry, context, "tenant", TenantId, "id", organizationNode.Id);
        }

        public virtual List<OrganizationNodeLogEntry> GetLogEntriesByUser(User user, DataAccessContext context)
        {
            return OrganizationSql.Read(LogColumns + " AND user_id = @id ORDER BY logged_at DESC, id DESC", ReadLogEntry, context, "tenant", TenantId, "id", user.Id);
        }

        public virtual List<OrganizationNodeLogEntry> GetLogEntriesWithMember(OrganizationMember member, DataAccessContext context)
        {
            return OrganizationSql.Read(LogColumns + " AND member_id = @id ORDER BY logged_at DESC, id DESC", ReadLogEntry, context, "tenant", TenantId, "id", member.Id);
        }

        public virtual bool IsValidNodeLogEntriesCount(OrganizationNode node, int entriesCount, DataAccessContext context)
        {
            // Loads every entry of the node just to compare the count.
            return GetLogEntries(node, context).Count == entriesCount;
        }

        public virtual void WriteLogEntry(string source, string action, Guid userId, Guid nodeId, string ipAddress, string macAddress)
        {
            // Logged with no member: Guid.Empty and a null name.
            WriteLogEntry(source, action, userId, nodeId, ipAddress, macAddress, Guid.Empty, null);
        }

        public virtual void WriteLogEntry(string source, string action, Guid userId, Guid nodeId, string ipAddress, string macAddress, Guid itemId, string itemName)
        {
            // Opens its own DataAccessContext instead of taking one, so the write does not ride on
            // a caller's context. The timestamp is UTC at the time of writing.
            using (var context = new DataAccessContext())
            {
                OrganizationSql.Execute("INSERT INTO organization_node_log (tenant_id, node_id, source, action_name, user_id, ip_address, mac_address, member_id, member_name, logged_at) " +
                                        "VALUES (@tenant, @node, @source, @action, @user, @ip, @mac, @item, @itemName, @at)", context, "tenant", TenantId, "node", nodeId,
                    "source", source, "action", action, "user", userId, "ip", ipAddress, "mac", macAddress, "item", itemId, "itemName", itemName, "at", DateTime.UtcNow);
            }
        }

        /// <summary>
        /// The nodes below the constraints' node, first level or all, as a flat list.
        /// </summary>
        public virtual List<OrganizationNode> GetNodesListForTree(NodeChildrenConstraints constraints, DataAccessContext context)
        {
            // Recursive takes every descendant. Otherwise only direct members of node type are
            // taken, and the enabled-only flag is the inverse of IncludeDisabledNodes.
            List<Guid> ids = constraints.Recursive ? GetOrganizationNodeChildrenIds(constraints.NodeId, constraints.IncludeDisabledNodes, context)
                : GetSecurityMembers(new OrganizationNode(constraints.NodeId), !constraints.IncludeDisabledNodes, context)
                    .Where(member => member.MemberType == SecurityMemberType.OrganizationNode).Select(member => member.Id).ToList();
            // One GetNode call per id. The work queue filter applies after each node is loaded.
            return ids.Select(id => GetNode(id, context)).Where(node => !constraints.OnlyWorkQueues || node.IsWorkQueue).ToList();
        }

        public virtual List<Guid> GetOrganizationNodeChildrenIds(NodeChildrenConstraints constraints, DataAccessContext context)
        {
            // Goes through GetNodesListForTree, so OnlyWorkQueues and the disabled-node rule apply
            // here too.
            return GetNodesListForTree(constraints, context).Select(node => node.Id).ToList();
        }

        /// <summary>
        /// The nodes below the node on which the user holds the permission.
        /// </summary>
        public virtual List<Guid> GetNodeChildrenRecursiveRestricted(Guid nodeId, bool includeDisabledNodes, bool onlyWorkQueues, string nodePermission, Guid userId, DataAccessContext context)
        {
            var users = new UserDataAdapters.UserDataAdapter { TenantId = TenantId };
            var user = new User(userId);
            // Always recursive. A node stays only if the user's security descriptor for that node
            // contains the permission string, fetched once per node.
            return GetNodesListForTree(new NodeChildrenConstraints { NodeId = nodeId, Recursive = true, IncludeDisabledNodes = includeDisabledNodes, OnlyWorkQueues = onlyWorkQueues }, context)
                .Where(node => users.GetOrganizationNodeSecurityDescriptor(user, node.Id, context).Contains(nodePermission)).Select(node => node.Id).ToList();
        }

        public virtual void CreateHistory(OrganizationNode organizationNode, SecurityRole securityRole, CrudOperation action, Guid userId, DataAccessContext context)
        {
            History.CreateHistory("Role", securityRole.Id, new PermissionHistoryResponse { RoleName = securityRole.Name, MemberName = organizationNode.Name }, action, userId, context);
        }

        public virtual void CreateHistory(OrganizationNode childNode, OrganizationNode parentNode, CrudOperation action, Guid userId, DataAccessContext context)
        {
            // Keyed by the parent's id under "Parent". The child's name is recorded as the member
            // name.
            History.CreateHistory("Parent", parentNode.Id, new PermissionHistoryResponse { ItemName = parentNode.Name, MemberName = childNode.Name }, action, userId, context);
        }

        public virtual void CreateHistory(OrganizationNode organizationNode, SecurityMember manager, CrudOperation action, Guid userId, DataAccessContext context)
        {
            History.CreateHistory("Manager", organizationNode.Id, new PermissionHistoryResponse { ItemName = organizationNode.Name, MemberName = manager.Name }, action, userId, context);
        }

        private static OrganizationNodeLogEntry ReadLogEntry(IDataReader reader)
        {
            // ActionName and logged_at are read directly. The other columns go through
            // OrganizationSql's readers.
            return new OrganizationNodeLogEntry
            {
                NodeId = OrganizationSql.Guid(reader, 0),
                Source = OrganizationSql.String(reader, 1),
                ActionName = reader.GetString(2),
                UserId = OrganizationSql.Guid(reader, 3),
                IpAddress = OrganizationSql.String(reader, 4),
                MacAddress = OrganizationSql.String(reader, 5),
                ItemId = OrganizationSql.Guid(reader, 6),
                ItemName = OrganizationSql.String(reader, 7),
                TimeStamp = reader.GetDateTime(8)
            };
        }
    }
}
