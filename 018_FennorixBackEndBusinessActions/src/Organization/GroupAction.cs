using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Organization.GroupDataAdapters;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Organization
{
    /// <summary>
    /// The groups of the session's tenant: each stands in a node and holds users, groups and nodes.
    /// </summary>
    public class GroupAction : BaseActionWithSession
    {
        public GroupAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        private GroupDataAdapter Groups => DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId);

        /// <summary>
        /// The users the group holds at any depth; only the enabled ones when asked.
        /// </summary>
        public List<SimpleUserMessage> GetUsersInGroup(GroupUsersRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // With OnlyEnabled false every user is kept; with true, the disabled ones are left
                // out.
                return Groups.GetGroupUsers(GetGroup(req.GroupId, context), context)
                    .Where(user => user.Enabled || !req.OnlyEnabled)
                    .Select(user => new SimpleUserMessage { Id = user.Id, Name = user.Name, LoginName = user.LoginName, Email = user.Email, IsEnabled = user.Enabled })
                    .ToList();
            }
        }

        /// <summary>
        /// Moves Group to its NodeId.
        /// </summary>
        public GroupRequestResponse MoveGroup(NewGroupRequest req)
        {
            using (var context = new DataAccessContext())
            {
                Group group = GetGroup(req.Group.GroupId, context);
                // Both must exist: the group is checked by GetGroup, the target node here.
                RequireNode(req.Group.NodeId, context);
                group.ParentNodeId = req.Group.NodeId;
                Groups.UpdateParentNode(group, context);
                // The entry is logged under the new parent node.
                OrganizationAction.Log(TenantId, UserId, group.ParentNodeId, group.Id, group.Name, "Move", context);
                return ToMessage(group);
            }
        }

        public GroupRequestResponse CreateNewGroup(NewGroupRequest req)
        {
            OrganizationAction.RequireName(req.Name);
            using (var context = new DataAccessContext())
            {
                RequireNode(req.NodeId, context);
                var group = new Group(Guid.NewGuid()) { ParentNodeId = req.NodeId, Name = req.Name, Description = req.Description };
                Groups.Create(group, context);
                OrganizationAction.Log(TenantId, UserId, group.ParentNodeId, group.Id, group.Name, "Create", context);
                return ToMessage(group);
            }
        }

        public VoidResponse DeleteGroup(GroupRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                Group group = GetGroup(req.GroupId, context);
                Groups.Drop(group, context);
                // Logged after the drop, with the name and parent node read before it.
                OrganizationAction.Log(TenantId, UserId, group.ParentNodeId, group.Id, group.Name, "Delete", context);
            }
            return new VoidResponse();
        }

        /// <summary>
        /// Updates the group's name, description, state and members.
        /// </summary>
        public GroupRequestResponse UpdateGroup(GroupRequestResponse req)
        {
            OrganizationAction.RequireName(req.Name);
            using (var context = new DataAccessContext())
            {
                Group group = GetGroup(req.GroupId, context);
                group.Name = req.Name;
                group.Description = req.Description;
                group.Enabled = req.Enabled;
                group.LdapPath = req.LdapPath;
                // The members as stored, kept for the history. A group with none counts as an
                // empty list.
                List<Guid> before = group.Members ?? new List<Guid>();
                // Null means no members. Duplicates are removed, so an id sent twice gives one
                // membership and one history entry.
                group.Members = (req.Members ?? new List<Guid>()).Distinct().ToList();
                Groups.Update(group, context);
                OrganizationAction.Log(TenantId, UserId, group.ParentNodeId, group.Id, group.Name, "Update", context);
                // History is written after the update and log, in the same context.
                WriteMembersHistory(group, before, context);
                return ToMessage(group);
            }
        }

        public GroupRequestResponse GetGroup(GroupRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                return ToMessage(GetGroup(req.GroupId, context));
            }
        }

        public OrganizationNodeLogResponse GetGroupLogById(Guid groupId)
        {
            using (var context = new DataAccessContext())
            {
                return new OrganizationNodeLogResponse { Entries = DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(TenantId).GetNodeLogEntries("member_id", GetGroup(groupId, context).Id, context) };
            }
        }

        /// <summary>
        /// Writes the history of the members the update adds to the group (Create) and takes out of it (Delete).
        /// </summary>
        private void WriteMembersHistory(Group group, List<Guid> before, DataAccessContext context)
        {
            var nodes = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);
            // Except is a set difference. For example, before {A, B} and now {B, C} writes C as
            // Create and A as Delete; B writes nothing.
            foreach (Guid added in group.Members.Except(before))
                Groups.CreateHistory(nodes.GetMember(added, context) ?? new SecurityMember { Id = added }, group, CrudOperation.Create, UserId, context);
            foreach (Guid removed in before.Except(group.Members))
                Groups.CreateHistory(nodes.GetMember(removed, context) ?? new SecurityMember { Id = removed }, group, CrudOperation.Delete, UserId, context);
        }

        private Group GetGroup(Guid groupId, DataAccessContext context)
        {
            var group = new Group(groupId);
            // The adapter's not-found exception is thrown again with the group's resource name and
            // id, so the message names the object.
            try
            {
                Groups.Fill(group, context);
            }
            catch (ObjectNotFoundException)
            {
                throw new ObjectNotFoundException(Resources.Group + " " + groupId);
            }
            return group;
        }

        private void RequireNode(Guid nodeId, DataAccessContext context)
        {
            // A null node means the id is not known in the tenant.
            if (DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId).GetNode(nodeId, context) == null)
                throw new ObjectNotFoundException(Resources.OrganizationNode + " " + nodeId);
        }

        private static GroupRequestResponse ToMessage(Group group)
        {
            return new GroupRequestResponse(group.ParentNodeId, group.Id)
            {
                Name = group.Name,
                Description = group.Description,
                Enabled = group.Enabled,
                LdapPath = group.LdapPath,
                Members = group.Members
            };
        }
    }
}
