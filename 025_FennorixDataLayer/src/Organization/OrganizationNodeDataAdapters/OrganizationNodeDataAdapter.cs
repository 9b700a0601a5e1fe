using Fennorix.BusinessLayer.Security;
using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters
{
    /// <summary>
    /// A tenant's organization tree in portable SQL: nodes, and the members (sub-nodes, groups and
    /// users) each node holds.
    /// </summary>
    public partial class OrganizationNodeDataAdapter : GenericDataAdapter<OrganizationNode>
    {
        /// <summary>
        /// Every node query starts from this column list and its tenant filter, so callers only
        /// append " AND ..." conditions. ReadNode reads these columns by position, so their order
        /// must stay as listed.
        /// </summary>
        private const string NodeColumns = "SELECT id, parent_id, name, description, enabled, is_work_queue, ldap_path FROM organization_node WHERE tenant_id = @tenant";

        /// <summary>
        /// Overwrites the stored fields of the given object with a fresh read. A node missing for
        /// this tenant throws ObjectNotFoundException carrying the id.
        /// </summary>
        protected override void FillImplementation(OrganizationNode persistibleObject, DataAccessContext context)
        {
            OrganizationNode node = GetNode(persistibleObject.Id, context);
            if (node == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.ParentNodeId = node.ParentNodeId;
            persistibleObject.Name = node.Name;
            persistibleObject.Description = node.Description;
            persistibleObject.Enabled = node.Enabled;
            persistibleObject.IsWorkQueue = node.IsWorkQueue;
            persistibleObject.LdapPath = node.LdapPath;
        }

        protected override void DropImplementation(OrganizationNode persistibleObject, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM organization_node WHERE tenant_id = @tenant AND id = @id", context,
                "tenant", TenantId, "id", persistibleObject.Id);
        }

        /// <summary>
        /// The node with this id, or null when the tenant has none.
        /// </summary>
        public virtual OrganizationNode GetNode(Guid id, DataAccessContext context)
        {
            // The id is matched together with the tenant, so a node of another tenant reads as
            // null.
            List<OrganizationNode> nodes = OrganizationSql.Read(NodeColumns + " AND id = @id", ReadNode, context, "tenant", TenantId, "id", id);
            return nodes.Count == 0 ? null : nodes[0];
        }

        public virtual OrganizationNode GetRootNode(DataAccessContext context)
        {
            // The root is the node without a parent. If several rows have none, the first row the
            // database returns is taken, since no ORDER BY is given.
            List<OrganizationNode> nodes = OrganizationSql.Read(NodeColumns + " AND parent_id IS NULL", ReadNode, context, "tenant", TenantId);
            return nodes.Count == 0 ? null : nodes[0];
        }

        public virtual void Create(OrganizationNode node, DataAccessContext context)
        {
            // Writes only the node row. Sub-nodes, work queue settings and members to notify are
            // written by their own methods.
            OrganizationSql.Execute("INSERT INTO organization_node (id, tenant_id, parent_id, name, description, enabled, is_work_queue, ldap_path) " +
                                    "VALUES (@id, @tenant, @parent, @name, @description, @enabled, @workQueue, @ldap)", context,
                "id", node.Id, "tenant", TenantId, "parent", node.ParentNodeId, "name", node.Name, "description", node.Description,
                "enabled", node.Enabled, "workQueue", node.IsWorkQueue, "ldap", node.LdapPath);
        }

        public virtual void Update(OrganizationNode node, DataAccessContext context)
        {
            // parent_id is left untouched here; moving a node goes through UpdateParentNode.
            OrganizationSql.Execute("UPDATE organization_node SET name = @name, description = @description, enabled = @enabled, is_work_queue = @workQueue, ldap_path = @ldap " +
                                    "WHERE tenant_id = @tenant AND id = @id", context,
                "name", node.Name, "description", node.Description, "enabled", node.Enabled, "workQueue", node.IsWorkQueue,
                "ldap", node.LdapPath, "tenant", TenantId, "id", node.Id);
        }

        public virtual void UpdateParentNode(OrganizationNode node, DataAccessContext context)
        {
            OrganizationSql.Execute("UPDATE organization_node SET parent_id = @parent WHERE tenant_id = @tenant AND id = @id", context,
                "parent", node.ParentNodeId, "tenant", TenantId, "id", node.Id);
        }

        public virtual void FillSubNodes(OrganizationNode node, DataAccessContext context, bool recursive)
        {
            // Replaces SubNodes with the direct children, ordered by name. With recursive, each
            // child is filled the same way, which costs one query per node in the subtree.
            node.SubNodes = OrganizationSql.Read(NodeColumns + " AND parent_id = @parent ORDER BY name", ReadNode, context, "tenant", TenantId, "parent", node.Id);
            if (recursive)
                foreach (OrganizationNode subNode in node.SubNodes)
                    FillSubNodes(subNode, context, true);
        }

        /// <summary>
        /// The ids of the node's descendants, depth first.
        /// </summary>
        public virtual List<Guid> GetOrganizationNodeChildrenIds(Guid nodeId, bool includeDisabledNodes, DataAccessContext context)
        {
            var ids = new List<Guid>();
            // Siblings come by name, and each child is followed by its own descendants before the
            // next sibling.
            foreach (OrganizationNode child in OrganizationSql.Read(NodeColumns + " AND parent_id = @parent ORDER BY name", ReadNode, context, "tenant", TenantId, "parent", nodeId))
            {
                // A skipped disabled child takes its whole subtree with it. For A > B (disabled) >
                // C (enabled), asking for A without disabled nodes gives an empty list, not C.
                if (!includeDisabledNodes && !child.Enabled)
                    continue;
                ids.Add(child.Id);
                ids.AddRange(GetOrganizationNodeChildrenIds(child.Id, includeDisabledNodes, context));
            }
            return ids;
        }

        /// <summary>
        /// The node's direct members: sub-nodes, groups and users, each kind by name.
        /// </summary>
        public virtual List<SecurityMember> GetSecurityMembers(OrganizationNode node, bool getOnlyEnabledMembers, DataAccessContext context)
        {
            // The kind column tells ReadMember what to build: 4 a node, 2 a group, 1 a user. ORDER
            // BY 6 DESC, 2 sorts by kind, then name, so nodes come first, then groups, then users.
            // The eighth column is parent_id for nodes and node_id otherwise, and is read as
            // ParentNodeId.
            const string sql =
                "SELECT id, name, description, enabled, ldap_path, 4 AS kind, is_work_queue, parent_id FROM organization_node WHERE tenant_id = @tenant AND parent_id = @node " +
                "UNION ALL SELECT id, name, description, enabled, ldap_path, 2, false, node_id FROM app_group WHERE tenant_id = @tenant AND node_id = @node " +
                "UNION ALL SELECT id, name, description, enabled, ldap_path, 1, false, node_id FROM app_user WHERE tenant_id = @tenant AND node_id = @node " +
                "ORDER BY 6 DESC, 2";
            List<SecurityMember> members = OrganizationSql.Read(sql, ReadMember, context, "tenant", TenantId, "node", node.Id);
            // Disabled members are filtered in memory, after all rows are read.
            return getOnlyEnabledMembers ? members.FindAll(member => member.Enabled) : members;
        }

        /// <summary>
        /// Nodes, groups and users whose name or login name matches; with useLike the text may stand
        /// anywhere in it.
        /// </summary>
        public virtual List<SecurityMember> GetMembersByLoginOrName(string name, bool useLike, int amount, DataAccessContext context)
        {
            // The login column holds a node's or group's own name and a user's login_name, so
            // either one can match. Both sides are lowered, so matching ignores case. Without
            // useLike the text is still a LIKE pattern, so % and _ in it act as wildcards.
            const string sql =
                "SELECT * FROM (SELECT id, name, description, enabled, ldap_path, 4 AS kind, is_work_queue, parent_id, name AS login FROM organization_node WHERE tenant_id = @tenant " +
                "UNION ALL SELECT id, name, description, enabled, ldap_path, 2, false, node_id, name FROM app_group WHERE tenant_id = @tenant " +
                "UNION ALL SELECT id, name, description, enabled, ldap_path, 1, false, node_id, login_name FROM app_user WHERE tenant_id = @tenant) m " +
                "WHERE lower(m.name) LIKE lower(@name) OR lower(m.login) LIKE lower(@name) ORDER BY m.name LIMIT @amount";
            // An amount of zero or less means no limit, passed as int.MaxValue. For example, "ann"
            // with useLike and amount 20 becomes the pattern "%ann%" and returns at most 20 rows.
            return OrganizationSql.Read(sql, ReadMember, context, "tenant", TenantId, "name", useLike ? "%" + name + "%" : name,
                "amount", amount > 0 ? amount : int.MaxValue);
        }

        /// <summary>
        /// The ninth column is named email because ReadMember looks for that name. Nodes and groups
        /// give NULL there. Users without a node are left out.
        /// </summary>
        private const string AllMembers =
            "SELECT id, name, description, enabled, ldap_path, 4 AS kind, is_work_queue, parent_id, NULL AS email FROM organization_node WHERE tenant_id = @tenant " +
            "UNION ALL SELECT id, name, description, enabled, ldap_path, 2, false, node_id, NULL FROM app_group WHERE tenant_id = @tenant " +
            "UNION ALL SELECT id, name, description, enabled, ldap_path, 1, false, node_id, email FROM app_user WHERE tenant_id = @tenant AND node_id IS NOT NULL";

        /// <summary>
        /// Every node, group and user of the tenant's tree, each kind by name.
        /// </summary>
        public virtual List<SecurityMember> GetMembers(DataAccessContext context)
        {
            // Same order as GetSecurityMembers: nodes, groups, users, each sorted by name.
            return OrganizationSql.Read("SELECT * FROM (" + AllMembers + ") m ORDER BY 6 DESC, 2", ReadMember, context, "tenant", TenantId);
        }

        /// <summary>
        /// The node, group or user with this id, or null.
        /// </summary>
        public virtual SecurityMember GetMember(Guid id, DataAccessContext context)
        {
            // The id is looked up across nodes, groups and users. If it appears in more than one,
            // the first row returned wins.
            List<SecurityMember> members = OrganizationSql.Read("SELECT * FROM (" + AllMembers + ") m WHERE m.id = @id", ReadMember, context, "tenant", TenantId, "id", id);
            return members.Count == 0 ? null : members[0];
        }

        /// <summary>
        /// The enabled users of the node and of every node below it.
        /// </summary>
        public virtual List<Guid> GetNodeUsers(Guid nodeId, DataAccessContext context)
        {
            // The recursive set starts with the given id itself, cast to uuid to match
            // organization_node.id. Only the rows below it are filtered by tenant. UNION drops ids
            // already in the set, which also stops the recursion from revisiting them.
            const string sql = "WITH RECURSIVE below (id) AS (SELECT CAST(@node AS uuid) UNION SELECT n.id FROM organization_node n JOIN below b ON n.parent_id = b.id WHERE n.tenant_id = @tenant) " +
                               "SELECT id FROM app_user WHERE tenant_id = @tenant AND enabled AND node_id IN (SELECT id FROM below) ORDER BY name";
            return OrganizationSql.Read(sql, reader => reader.GetGuid(0), context, "tenant", TenantId, "node", nodeId);
        }

        /// <summary>
        /// The enabled users of the nodes that the manager manages, and of the nodes below them.
        /// </summary>
        public virtual List<Guid> GetManagedUsers(Guid managerId, DataAccessContext context)
        {
            // Starts from every node the manager manages. The manager himself is excluded even
            // when he belongs to one of these nodes.
            const string sql = "WITH RECURSIVE below (id) AS (SELECT id FROM organization_node WHERE tenant_id = @tenant AND manager_id = @manager " +
                               "UNION SELECT n.id FROM organization_node n JOIN below b ON n.parent_id = b.id WHERE n.tenant_id = @tenant) " +
                               "SELECT id FROM app_user WHERE tenant_id = @tenant AND enabled AND id <> @manager AND node_id IN (SELECT id FROM below) ORDER BY name";
            return OrganizationSql.Read(sql, reader => reader.GetGuid(0), context, "tenant", TenantId, "manager", managerId);
        }

        public virtual List<OrganizationNode> GetManagedNodes(Guid managerId, DataAccessContext context)
        {
            // Only the managed nodes themselves, not the nodes below them.
            return OrganizationSql.Read(NodeColumns + " AND manager_id = @manager ORDER BY name", ReadNode, context, "tenant", TenantId, "manager", managerId);
        }

        /// <summary>
        /// Fills the work queue settings of the node; a node without any keeps the defaults.
        /// </summary>
        public virtual void FillWorkQueueConfiguration(OrganizationNode node, DataAccessContext context)
        {
            // Without a row, the node's properties keep whatever values they already had. NULL
            // dates stay null.
            const string sql = "SELECT defines_validity, valid_from, valid_to, notifies_new_tasks, notifies_signature, notifies_time_actions, defines_members_to_notify " +
                               "FROM work_queue_configuration WHERE tenant_id = @tenant AND node_id = @node";
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, OrganizationSql.Parameters(context, "tenant", TenantId, "node", node.Id)))
            {
                if (reader.Read())
                {
                    node.DefinesValidity = reader.GetBoolean(0);
                    node.ValidFrom = reader.IsDBNull(1) ? (DateTime?)null : DataAccessHelper.ReadDateTimeOffsetAsUTC(reader[1]);
                    node.ValidTo = reader.IsDBNull(2) ? (DateTime?)null : DataAccessHelper.ReadDateTimeOffsetAsUTC(reader[2]);
                    node.NotifiesNewTasks = reader.GetBoolean(3);
                    node.NotifiesSignature = reader.GetBoolean(4);
                    node.NotifiesTimeActions = reader.GetBoolean(5);
                    node.DefinesMembersToNotify = reader.GetBoolean(6);
                }
            }
            // Read whether or not a configuration row exists, and replaces the list on the node.
            node.MembersToNotify = OrganizationSql.Read("SELECT member_id FROM work_queue_member_to_notify WHERE tenant_id = @tenant AND node_id = @node",
                reader => reader.GetGuid(0), context, "tenant", TenantId, "node", node.Id);
        }

        public virtual void UpdateWorkQueueConfiguration(OrganizationNode node, DataAccessContext context)
        {
            // Delete then insert, so the node ends with exactly one configuration row.
            OrganizationSql.Execute("DELETE FROM work_queue_configuration WHERE tenant_id = @tenant AND node_id = @node", context, "tenant", TenantId, "node", node.Id);
            OrganizationSql.Execute("INSERT INTO work_queue_configuration (tenant_id, node_id, defines_validity, valid_from, valid_to, notifies_new_tasks, notifies_signature, " +
                                    "notifies_time_actions, defines_members_to_notify) VALUES (@tenant, @node, @validity, @from, @to, @newTasks, @signature, @timeActions, @definesMembers)", context,
                "tenant", TenantId, "node", node.Id, "validity", node.DefinesValidity, "from", node.ValidFrom, "to", node.ValidTo, "newTasks", node.NotifiesNewTasks,
                "signature", node.NotifiesSignature, "timeActions", node.NotifiesTimeActions, "definesMembers", node.DefinesMembersToNotify);
            // The member list is rewritten too, so an empty MembersToNotify clears the stored one.
            UpdateMembersToNotify(node, context);
        }

        public virtual void UpdateMembersToNotify(OrganizationNode node, DataAccessContext context)
        {
            // Duplicate ids in MembersToNotify are inserted once each, as given.
            OrganizationSql.Execute("DELETE FROM work_queue_member_to_notify WHERE tenant_id = @tenant AND node_id = @node", context, "tenant", TenantId, "node", node.Id);
            foreach (Guid member in node.MembersToNotify)
                OrganizationSql.Execute("INSERT INTO work_queue_member_to_notify (tenant_id, node_id, member_id) VALUES (@tenant, @node, @member)", context,
                    "tenant", TenantId, "node", node.Id, "member", member);
        }

        /// <summary>
        /// Expected column layout: 0 id, 1 name, 2 description, 3 enabled, 4 ldap_path, 5 kind, 6
        /// is_work_queue, 7 parent, and an optional 8 named email. Any kind other than 4 or 2
        /// becomes a User, and is_work_queue is read only for nodes.
        /// </summary>
        internal static SecurityMember ReadMember(IDataReader reader)
        {
            SecurityMember member;
            int kind = reader.GetInt32(5);
            if (kind == 4)
                member = new OrganizationNode { IsWorkQueue = reader.GetBoolean(6) };
            else if (kind == 2)
                member = new Group();
            else
                member = new User();
            member.Id = reader.GetGuid(0);
            member.Name = reader.GetString(1);
            member.Description = OrganizationSql.String(reader, 2);
            member.Enabled = reader.GetBoolean(3);
            member.LdapPath = OrganizationSql.String(reader, 4);
            // A NULL parent becomes Guid.Empty.
            member.ParentNodeId = OrganizationSql.Guid(reader, 7);
            // A user's e-mail, where the query gives it.
            if (member is User && reader.FieldCount > 8 && reader.GetName(8) == "email")
                ((User)member).Email = OrganizationSql.String(reader, 8);
            return member;
        }

        /// <summary>
        /// Column positions follow NodeColumns.
        /// </summary>
        private static OrganizationNode ReadNode(IDataReader reader)
        {
            return new OrganizationNode(reader.GetGuid(0))
            {
                ParentNodeId = OrganizationSql.Guid(reader, 1),
                Name = reader.GetString(2),
                Description = OrganizationSql.String(reader, 3),
                Enabled = reader.GetBoolean(4),
                IsWorkQueue = reader.GetBoolean(5),
                LdapPath = OrganizationSql.String(reader, 6)
            };
        }
    }
}
