using Fennorix.BusinessLayer.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters;
using Fennorix.Export.Messages.Organization;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Organization
{
    /// <summary>
    /// The organization tree of the session's tenant: its nodes, what each holds, moves, imports
    /// and exports.
    /// </summary>
    public class OrganizationAction : BaseActionWithSession
    {
        public OrganizationAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// Resolved for the session's tenant each time it is read.
        /// </summary>
        private OrganizationNodeDataAdapter Nodes => DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);

        #region Getters

        /// <summary>
        /// The node with its sub-nodes, down the whole subtree when the request is recursive.
        /// </summary>
        public OrganizationNodeRequestResponse GetOrganizationNodeChildren(OrganizationNodeChildrenRequest req)
        {
            using (var context = new DataAccessContext())
            {
                OrganizationNode node = GetNode(req.NodeId, context);
                // Sub-nodes are filled in place, one level down or the whole subtree.
                Nodes.FillSubNodes(node, context, req.Recursive);
                // Disabled sub-nodes, with everything below them, are left out unless asked for.
                // The requested node itself is always in the message.
                OrganizationNodeRequestResponse message = ToMessage(node, req.IncludeDisabledNodes);
                // Each work queue of the tree carries its settings, which the public services read with it.
                var nodes = new List<OrganizationNodeRequestResponse>();
                // The requested node is flattened with its subtree, so every work queue at any
                // depth gets its settings, the requested node included.
                Flatten(new List<OrganizationNodeRequestResponse> { message }, nodes);
                foreach (OrganizationNodeRequestResponse workQueue in nodes.Where(item => item.IsWorkQueue))
                    FillWorkQueueConfiguration(workQueue, context);
                return message;
            }
        }

        public SecurityMemberMessage GetOrganizationNodeMembers(OrganizationNodeRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                return SecurityMemberAction.ToMessage(Nodes.GetSecurityMembers(GetNode(req.NodeId, context), false, context));
            }
        }

        public OrganizationNodeRequestResponse GetOrganizationNode(OrganizationNodeRequestResponse req)
        {
            return GetOrganizationNodeById(req.NodeId);
        }

        public OrganizationNodeRequestResponse GetOrganizationNodeById(AnonymousRequest<Guid> req)
        {
            return GetOrganizationNodeById(req.InnerRequest);
        }

        public OrganizationNodeRequestResponse GetOrganizationNodeById(Guid nodeId)
        {
            using (var context = new DataAccessContext())
            {
                OrganizationNodeRequestResponse message = ToMessage(GetNode(nodeId, context), true);
                if (message.IsWorkQueue)
                    FillWorkQueueConfiguration(message, context);
                return message;
            }
        }

        /// <summary>
        /// The parent of the node; the root node has none, and gives null.
        /// </summary>
        public OrganizationNodeRequestResponse GetOrganizationNodeParent(OrganizationNodeRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                OrganizationNode node = GetNode(req.NodeId, context);
                // Guid.Empty as the parent marks the root node; the same test guards moving and
                // deleting.
                return node.ParentNodeId == Guid.Empty ? null : ToMessage(GetNode(node.ParentNodeId, context), true);
            }
        }

        public List<Guid> GetOrganizationNodeChildrenIds(OrganizationNodeChildrenRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // GetNode runs first, so an unknown id throws ObjectNotFoundException rather than
                // giving an empty list.
                List<Guid> ids = Nodes.GetOrganizationNodeChildrenIds(GetNode(req.NodeId, context).Id, req.IncludeDisabledNodes, context);
                if (req.Recursive)
                    return ids;
                // Without recursion, the ids are narrowed to the direct sub-nodes, keeping the
                // adapter's order and its disabled-node filter.
                var node = new OrganizationNode(req.NodeId);
                Nodes.FillSubNodes(node, context, false);
                return ids.Where(id => node.SubNodes.Any(subNode => subNode.Id == id)).ToList();
            }
        }

        /// <summary>
        /// The node's descendants (its children only, unless recursive) as a flat list; with an
        /// operation, only those on which the session's user may do it.
        /// </summary>
        public List<OrganizationNodeRequestResponse> GetOrganizationNodeList(OrganizationNodeChildrenRequest req)
        {
            OrganizationNodeRequestResponse node = GetOrganizationNodeChildren(req);
            var list = new List<OrganizationNodeRequestResponse>();
            // Only what lies below the requested node is listed, not the node itself.
            Flatten(node.SubNodes, list);
            if (string.IsNullOrEmpty(req.Operation))
                return list;
            // The permitted ids are mapped back to their messages in the order the check returns
            // them. For example, list A, B, C with B refused gives A, C.
            return GetNodesRestrictedByPermission(new GetNodesRestrictedByPermissionRequest { NodeIds = list.Select(n => n.NodeId).ToList(), Operation = req.Operation })
                .NodeIds.Select(id => list.First(n => n.NodeId == id)).ToList();
        }

        /// <summary>
        /// Those of the nodes on which the session's user may do the operation.
        /// </summary>
        public GetNodesRestrictedByPermissionResponse GetNodesRestrictedByPermission(GetNodesRestrictedByPermissionRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var users = DataAdapterFactory.Instance.GetUserDataAdapter(TenantId);
                var user = new User(UserId);
                return new GetNodesRestrictedByPermissionResponse
                {
                    NodeIds = req.NodeIds.Where(nodeId => users.GetOrganizationNodeSecurityDescriptor(user, nodeId, context).Contains(req.Operation)).ToList()
                };
            }
        }

        /// <summary>
        /// Nodes, groups and users whose name or login matches, at most Amount of them.
        /// </summary>
        public List<OrganizationNodeRequestResponse> SearchMembers(SearchMembersRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // Logon wins over Name when both are given.
                return Nodes.GetMembersByLoginOrName(req.Logon ?? req.Name, req.UseLike, req.Amount, context)
                    .Select(member => new OrganizationNodeRequestResponse(member.Id)
                    {
                        ParentNodeId = member.ParentNodeId,
                        Name = member.Name,
                        Description = member.Description,
                        Enabled = member.Enabled,
                        LdapPath = member.LdapPath
                    }).ToList();
            }
        }

        /// <summary>
        /// The node with its sub-nodes, groups (with their users' login names) and users.
        /// </summary>
        public OrganizationModelMessage ExportOrganizationNode(OrganizationNodeRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return new OrganizationModelMessage { Node = Export(GetNode(req.NodeId, context), context) };
            }
        }

        /// <summary>
        /// Imports a model under the node: each node, group and user is matched by its directory
        /// path, else nodes and groups by name and users by login name, updated when found and
        /// created when not; users are moved to their node. Gives the warnings of the import.
        /// </summary>
        public List<string> ImportOrganizationNode(GarvavikSynchRequestResponse req)
        {
            var warnings = new List<string>();
            using (var context = new DataAccessContext())
            {
                // The target node must exist before anything is imported.
                OrganizationNode parent = GetNode(req.NodeId, context);
                var groups = new List<KeyValuePair<Group, GroupMessage>>();
                // Groups are collected while the tree is imported and their members set only
                // afterwards. This lets users created by the same import be found by login name.
                Import(req.Data.Node, parent, groups, context);
                var groupAdapter = DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId);
                var userAdapter = DataAdapterFactory.Instance.GetUserDataAdapter(TenantId);
                foreach (KeyValuePair<Group, GroupMessage> group in groups)
                {
                    // Members are replaced, not merged: the group ends up with exactly the model's
                    // logins that resolve to a user.
                    group.Key.Members = new List<Guid>();
                    foreach (string loginName in group.Value.Members)
                    {
                        var user = new User { LoginName = loginName };
                        // FillForLogon fills the user by login name and tells whether one was
                        // found.
                        if (userAdapter.FillForLogon(user, context))
                            group.Key.Members.Add(user.Id);
                        else
                            warnings.Add(Resources.MissingGroupMember + " " + loginName);
                    }
                    groupAdapter.UpdateSecurityMembers(group.Key, context);
                }
            }
            return warnings;
        }

        /// <summary>
        /// Like SearchMembers, among the enabled members only.
        /// </summary>
        public List<OrganizationNodeRequestResponse> SearchSecurityMembers(SearchMembersRequest req)
        {
            // Filtering after the search means fewer than Amount members can come back.
            return SearchMembers(req).Where(member => member.Enabled).ToList();
        }

        /// <summary>
        /// The work queue's settings, with the roles and their operations on it.
        /// </summary>
        public WorkQueueConfigurationWithSecurityRolesMessage GetWorkQueueConfigurationById(Guid nodeId)
        {
            using (var context = new DataAccessContext())
            {
                OrganizationNode node = GetNode(nodeId, context);
                // The settings are filled onto the node before being mapped.
                Nodes.FillWorkQueueConfiguration(node, context);
                var message = ToConfigurationMessage<WorkQueueConfigurationWithSecurityRolesMessage>(node);
                // Ids whose member is no longer found are dropped.
                message.MembersToNotify = node.MembersToNotify.Select(id => Nodes.GetMember(id, context)).Where(member => member != null)
                    .Select(SecurityMemberAction.ToSimpleMessage).ToList();
                // The roles come from a SecurityRoleAction on the same action id.
                message.SecurityRoles = new SecurityRoleAction(ActionGuid).GetOrganizationNodeSecurityRoles(new SecurityOrganizationNodeOperationRequest { NodeId = nodeId });
                return message;
            }
        }

        /// <summary>
        /// Gives a work queue's message its settings, which the public services read with it.
        /// </summary>
        private void FillWorkQueueConfiguration(OrganizationNodeRequestResponse workQueue, DataAccessContext context)
        {
            var configuration = new OrganizationNode(workQueue.NodeId);
            Nodes.FillWorkQueueConfiguration(configuration, context);
            // A node object holding only the id is filled; the message's other fields are not read
            // again.
            workQueue.WorkQueueConfiguration = ToConfigurationMessage<WorkQueueConfigurationMessage>(configuration);
        }

        /// <summary>
        /// A work queue's settings, as its node holds them once filled.
        /// </summary>
        private static T ToConfigurationMessage<T>(OrganizationNode node) where T : WorkQueueConfigurationMessage, new()
        {
            return new T
            {
                DefinesValidity = node.DefinesValidity,
                ValidFrom = node.ValidFrom,
                ValidTo = node.ValidTo,
                NotifiesNewTasks = node.NotifiesNewTasks,
                NotifiesSignature = node.NotifiesSignature,
                NotifiesTimeActions = node.NotifiesTimeActions,
                DefinesMembersToNotify = node.DefinesMembersToNotify
            };
        }

        #endregion

        #region Stores

        /// <summary>
        /// Moves Node under ParentNodeId; a node cannot go under itself or its own descendants.
        /// </summary>
        public OrganizationNodeRequestResponse MoveOrganizationNode(NewOrganizationNodeRequest req)
        {
            using (var context = new DataAccessContext())
            {
                OrganizationNode node = GetNode(req.Node.NodeId, context);
                // Only checks that the new parent exists.
                GetNode(req.ParentNodeId, context);
                // The root cannot move, and a node cannot go under itself or a descendant, since
                // that would make a cycle. Disabled descendants count too (true).
                if (node.ParentNodeId == Guid.Empty || node.Id == req.ParentNodeId
                    || Nodes.GetOrganizationNodeChildrenIds(node.Id, true, context).Contains(req.ParentNodeId))
                    throw new FunctionalException(Resources.InvalidOperationRequest);
                node.ParentNodeId = req.ParentNodeId;
                Nodes.UpdateParentNode(node, context);
                // A node's own entry logs its id, with no member.
                Log(TenantId, UserId, node.Id, Guid.Empty, null, "Move", context);
                return ToMessage(node, true);
            }
        }

        public OrganizationNodeRequestResponse CreateNewOrganizationNode(NewOrganizationNodeRequest req)
        {
            RequireName(req.Name);
            using (var context = new DataAccessContext())
            {
                // The parent must exist.
                GetNode(req.ParentNodeId, context);
                var node = new OrganizationNode(Guid.NewGuid())
                {
                    ParentNodeId = req.ParentNodeId,
                    Name = req.Name,
                    Description = req.Description,
                    IsWorkQueue = req.IsWorkQueue
                };
                Nodes.Create(node, context);
                Log(TenantId, UserId, node.Id, Guid.Empty, null, "Create", context);
                return ToMessage(node, true);
            }
        }

        public OrganizationNodeRequestResponse UpdateOrganizationNode(OrganizationNodeRequestResponse req)
        {
            RequireName(req.Name);
            using (var context = new DataAccessContext())
            {
                OrganizationNode node = GetNode(req.NodeId, context);
                node.Name = req.Name;
                node.Description = req.Description;
                node.Enabled = req.Enabled;
                node.IsWorkQueue = req.IsWorkQueue;
                node.LdapPath = req.LdapPath;
                Nodes.Update(node, context);
                Log(TenantId, UserId, node.Id, Guid.Empty, null, "Update", context);
                return ToMessage(node, true);
            }
        }

        /// <summary>
        /// Stores the work queue's settings; the node becomes a work queue.
        /// </summary>
        public void SaveWorkQueueConfiguration(WorkQueueConfigurationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                OrganizationNode node = GetNode(req.NodeId, context);
                WorkQueueConfigurationMessage configuration = req.WorkQueueConfiguration;
                // Saving settings always makes the node a work queue, even one that was not.
                node.IsWorkQueue = true;
                node.DefinesValidity = configuration.DefinesValidity;
                node.ValidFrom = configuration.ValidFrom;
                node.ValidTo = configuration.ValidTo;
                node.NotifiesNewTasks = configuration.NotifiesNewTasks;
                node.NotifiesSignature = configuration.NotifiesSignature;
                node.NotifiesTimeActions = configuration.NotifiesTimeActions;
                node.DefinesMembersToNotify = configuration.DefinesMembersToNotify;
                // Null members to notify stores none; only the ids are kept.
                node.MembersToNotify = (configuration.MembersToNotify ?? new List<Qframework.BusinessLayer.Messages.Security.SimpleSecurityMemberMessage>()).Select(member => member.Id).ToList();
                // The node row is updated first, for IsWorkQueue, then its work queue settings.
                Nodes.Update(node, context);
                Nodes.UpdateWorkQueueConfiguration(node, context);
            }
        }

        /// <summary>
        /// Moves users and groups to the node; any other member is refused.
        /// </summary>
        public void MoveMembers(MembersMoveRequest req)
        {
            using (var context = new DataAccessContext())
            {
                GetNode(req.NodeId, context);
                List<SecurityMember> members = req.Members.Select(id => Nodes.GetMember(id, context)).ToList();
                // Every id is checked before anything moves. One unknown id or one node refuses
                // the whole request.
                if (members.Any(member => member == null || member is OrganizationNode))
                    throw new FunctionalException(Resources.OnlyUsersAndGroupsCanBeMoved);
                foreach (SecurityMember member in members)
                {
                    if (member is Group)
                        DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId).UpdateParentNode(new Group(member.Id) { ParentNodeId = req.NodeId }, context);
                    else
                        DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).UpdateParentNode(new User(member.Id) { NodeId = req.NodeId }, context);
                    // Each move is logged under the target node.
                    Log(TenantId, UserId, req.NodeId, member.Id, member.Name, "Move", context);
                }
            }
        }

        /// <summary>
        /// Renames the node; an empty name is refused.
        /// </summary>
        public void RenameOrganizationNode(OrganizationNodeRequestResponse req)
        {
            RequireName(req.Name);
            using (var context = new DataAccessContext())
            {
                OrganizationNode node = GetNode(req.NodeId, context);
                node.Name = req.Name;
                Nodes.Update(node, context);
                Log(TenantId, UserId, node.Id, Guid.Empty, null, "Rename", context);
            }
        }

        public void UpdateNodeEnabledStateById(Guid nodeId, bool enabled)
        {
            using (var context = new DataAccessContext())
            {
                OrganizationNode node = GetNode(nodeId, context);
                node.Enabled = enabled;
                Nodes.Update(node, context);
                // Enabling and disabling are logged as separate actions.
                Log(TenantId, UserId, node.Id, Guid.Empty, null, enabled ? "Enable" : "Disable", context);
            }
        }

        /// <summary>
        /// Deletes an empty node; the root node and a node that still holds sub-nodes, groups or
        /// users are refused.
        /// </summary>
        public VoidResponse DeleteOrganizationNodeById(Guid nodeId)
        {
            using (var context = new DataAccessContext())
            {
                OrganizationNode node = GetNode(nodeId, context);
                // The root cannot be deleted. A node holding any member (sub-node, group or user)
                // is refused, so this method never removes members along with it.
                if (node.ParentNodeId == Guid.Empty || Nodes.GetSecurityMembers(node, false, context).Count > 0)
                    throw new FunctionalException(Resources.InvalidOperationRequest);
                Nodes.Drop(node, context);
                // Logged against the parent, with the node as the member, after the drop.
                Log(TenantId, UserId, node.ParentNodeId, node.Id, node.Name, "Delete", context);
            }
            return new VoidResponse();
        }

        #endregion

        /// <summary>
        /// Writes an entry of the organization's log: what the session's user did on a node, or on a
        /// group or user (member) of it.
        /// </summary>
        internal static void Log(Guid tenantId, Guid userId, Guid nodeId, Guid memberId, string memberName, string action, DataAccessContext context)
        {
            // The time stamp is UTC. For an entry about the node itself, memberId is Guid.Empty
            // and memberName null.
            DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(tenantId).WriteNodeLogEntry(new OrganizationNodeLogEntryResponse
            {
                NodeId = nodeId,
                ActionName = action,
                MemberId = memberId,
                MemberName = memberName,
                TimeStamp = DateTime.UtcNow
            }, userId, context);
        }

        public OrganizationNodeLogResponse GetOrganizationNodeLogById(Guid nodeId)
        {
            using (var context = new DataAccessContext())
            {
                return new OrganizationNodeLogResponse { Entries = DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(TenantId).GetNodeLogEntries("node_id", GetNode(nodeId, context).Id, context) };
            }
        }

        internal static void RequireName(string name)
        {
            // A name of whitespace only counts as empty.
            if (string.IsNullOrWhiteSpace(name))
                throw new FunctionalException(Resources.SecurityMemberNameRequired);
        }

        private OrganizationNode GetNode(Guid nodeId, DataAccessContext context)
        {
            OrganizationNode node = Nodes.GetNode(nodeId, context);
            if (node == null)
                throw new ObjectNotFoundException(Resources.OrganizationNode + " " + nodeId);
            return node;
        }

        private static OrganizationNodeRequestResponse ToMessage(OrganizationNode node, bool includeDisabledNodes)
        {
            return new OrganizationNodeRequestResponse(node.Id)
            {
                ParentNodeId = node.ParentNodeId,
                Name = node.Name,
                Description = node.Description,
                Enabled = node.Enabled,
                IsWorkQueue = node.IsWorkQueue,
                LdapPath = node.LdapPath,
                SubNodes = node.SubNodes.Where(subNode => includeDisabledNodes || subNode.Enabled)
                    .Select(subNode => ToMessage(subNode, includeDisabledNodes)).ToList()
            };
        }

        private static void Flatten(List<OrganizationNodeRequestResponse> nodes, List<OrganizationNodeRequestResponse> list)
        {
            foreach (OrganizationNodeRequestResponse node in nodes)
            {
                list.Add(node);
                // Depth first, each node before its sub-nodes.
                Flatten(node.SubNodes, list);
            }
        }

        private OrganizationNodeMessage Export(OrganizationNode node, DataAccessContext context)
        {
            var message = new OrganizationNodeMessage { Name = node.Name, Description = node.Description, Enabled = node.Enabled, LdapPath = node.LdapPath };
            var groups = DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId);
            var users = DataAdapterFactory.Instance.GetUserDataAdapter(TenantId);
            // Groups keep only their users' login names, which Import resolves back by login.
            foreach (SecurityMember member in Nodes.GetSecurityMembers(node, false, context))
            {
                if (member is OrganizationNode)
                    message.SubNodes.Add(Export((OrganizationNode)member, context));
                else if (member is Group)
                    message.Groups.Add(new GroupMessage
                    {
                        Name = member.Name,
                        Description = member.Description,
                        Enabled = member.Enabled,
                        LdapPath = member.LdapPath,
                        Members = groups.GetGroupUsers((Group)member, context).Select(user => user.LoginName).ToList()
                    });
                else
                {
                    var user = new User(member.Id);
                    // Users are read in full for the fields a member lacks, such as login name and
                    // email.
                    users.Fill(user, context);
                    message.Users.Add(new UserMessage
                    {
                        Name = user.Name,
                        LoginName = user.LoginName,
                        Email = user.Email,
                        Description = user.Description,
                        LdapPath = user.LdapPath,
                        Enabled = user.Enabled
                    });
                }
            }
            return message;
        }

        private void Import(OrganizationNodeMessage message, OrganizationNode parent, List<KeyValuePair<Group, GroupMessage>> groups, DataAccessContext context)
        {
            // Members are read once, before this level's creations. So a name repeated in the
            // model creates two items rather than matching the first.
            List<SecurityMember> members = Nodes.GetSecurityMembers(parent, false, context);
            foreach (OrganizationNodeMessage subNodeMessage in message.SubNodes)
            {
                // Matched first by directory path, then by name.
                var subNode = (OrganizationNode)Match(members.Where(member => member is OrganizationNode), subNodeMessage.LdapPath, subNodeMessage.Name);
                if (subNode == null)
                {
                    // A new sub-node goes under the node being imported into.
                    subNode = new OrganizationNode(Guid.NewGuid()) { ParentNodeId = parent.Id };
                    Copy(subNodeMessage.Name, subNodeMessage.Description, subNodeMessage.Enabled, subNodeMessage.LdapPath, subNode);
                    Nodes.Create(subNode, context);
                }
                else
                {
                    Copy(subNodeMessage.Name, subNodeMessage.Description, subNodeMessage.Enabled, subNodeMessage.LdapPath, subNode);
                    Nodes.Update(subNode, context);
                }
                // The recursion runs after the sub-node is stored, so its own children get a
                // parent id.
                Import(subNodeMessage, subNode, groups, context);
            }
            var groupAdapter = DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId);
            foreach (GroupMessage groupMessage in message.Groups)
            {
                var group = (Group)Match(members.Where(member => member is Group), groupMessage.LdapPath, groupMessage.Name);
                bool exists = group != null;
                if (!exists)
                    group = new Group(Guid.NewGuid()) { ParentNodeId = parent.Id };
                Copy(groupMessage.Name, groupMessage.Description, groupMessage.Enabled, groupMessage.LdapPath, group);
                if (exists)
                    groupAdapter.Update(group, context);
                else
                    groupAdapter.Create(group, context);
                // Every group of the model, found or created, is kept with its message for the
                // member pass.
                groups.Add(new KeyValuePair<Group, GroupMessage>(group, groupMessage));
            }
            var users = DataAdapterFactory.Instance.GetUserDataAdapter(TenantId);
            foreach (UserMessage userMessage in message.Users)
            {
                var user = new User { LoginName = userMessage.LoginName };
                // Users are matched by login name across the tenant, not among this node's
                // members; a user found is moved here.
                bool exists = users.FillForLogon(user, context);
                if (!exists)
                    user = new User(Guid.NewGuid()) { LoginName = userMessage.LoginName };
                user.Name = userMessage.Name;
                user.Email = userMessage.Email;
                user.Description = userMessage.Description;
                user.LdapPath = userMessage.LdapPath;
                user.Enabled = userMessage.Enabled;
                user.NodeId = parent.Id;
                if (exists)
                {
                    users.Update(user, context);
                    users.UpdateParentNode(user, context);
                }
                else
                {
                    users.Create(user, context);
                    // Only new users get the default roles; existing users keep theirs.
                    UserAction.GiveDefaultRoles(TenantId, user.Id, context);
                }
            }
        }

        private static SecurityMember Match(IEnumerable<SecurityMember> members, string ldapPath, string name)
        {
            List<SecurityMember> candidates = members.ToList();
            // A path match needs a non-empty path. Both path and name ignore case, so "Sales"
            // matches "SALES".
            return candidates.FirstOrDefault(member => !string.IsNullOrEmpty(ldapPath) && string.Equals(member.LdapPath, ldapPath, StringComparison.OrdinalIgnoreCase))
                ?? candidates.FirstOrDefault(member => string.Equals(member.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private static void Copy(string name, string description, bool enabled, string ldapPath, SecurityMember member)
        {
            member.Name = name;
            member.Description = description;
            member.Enabled = enabled;
            member.LdapPath = ldapPath;
        }
    }
}
