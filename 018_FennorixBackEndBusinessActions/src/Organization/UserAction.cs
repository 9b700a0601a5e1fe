using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Organization.References;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Organization.UserDataAdapters;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Common.Collections;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Organization
{
    /// <summary>
    /// The users of the session's tenant: their data, node, roles, groups, substitutes and managers.
    /// </summary>
    public partial class UserAction : BaseActionWithSession
    {
        public UserAction(Guid actionId) : base(actionId)
        {
        }

        /// <summary>
        /// Session parameters for this action id are loaded before the base initialization runs;
        /// the other session actions keep the same order.
        /// </summary>
        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// Resolved on each use, so every call works against the adapter for the session's current
        /// TenantId.
        /// </summary>
        private UserDataAdapter Users => DataAdapterFactory.Instance.GetUserDataAdapter(TenantId);

        #region Getters

        public List<Guid> GetMySecurityRoles(VoidRequest req)
        {
            return GetUserSecurityRolesById(UserId);
        }

        public UserRequestResponse GetUser(UserRequestResponse req)
        {
            return GetUser(req.UserId);
        }

        public UserRequestResponse GetCurrentUser(VoidRequest req)
        {
            return GetUser(UserId);
        }

        public UserRequestResponse GetUserById(AnonymousRequest<Guid> req)
        {
            return GetUser(req.InnerRequest);
        }

        public UserRequestResponse GetUserByLogon(UserByLogonRequest req)
        {
            var user = new User { LoginName = req.LoginName };
            using (var context = new DataAccessContext())
            {
                // FillForLogon returns false when no user has this login name; otherwise the user
                // is read again by Id, in a fresh context, to build the full response.
                if (!Users.FillForLogon(user, context))
                    throw new ObjectNotFoundException(Resources.User + " " + req.LoginName);
            }
            return GetUser(user.Id);
        }

        public Guid GetUserParentNodeId(GenericItemRequest<Guid> req)
        {
            using (var context = new DataAccessContext())
            {
                return GetUser(req.Item, context).NodeId;
            }
        }

        /// <summary>
        /// The users who stand in for the user now.
        /// </summary>
        public List<SimpleUserMessage> GetUserSubstitutedByUserId(Guid userId)
        {
            using (var context = new DataAccessContext())
            {
                // Only substitutions whose window holds now count, both ends included, so one with
                // To equal to now still applies. The false flag selects the rows where this user
                // is the one replaced, so SubstituteId is taken.
                DateTime now = TimestampFactory.Instance.UTCNow;
                return Users.GetSubstitutions(userId, false, context).Where(s => s.From <= now && now <= s.To)
                    .Select(s => ToSimpleMessage(GetUser(s.SubstituteId, context))).ToList();
            }
        }

        /// <summary>
        /// The users for whom the session's user stands in now.
        /// </summary>
        public SecurityMemberMessage GetSubstitutedUsers(VoidRequest req)
        {
            using (var context = new DataAccessContext())
            {
                DateTime now = TimestampFactory.Instance.UTCNow;
                // The true flag gives the rows where the session's user is the substitute; UserId
                // names the one replaced. Ids that no longer resolve to a member are dropped in
                // ToMemberMessage.
                return ToMemberMessage(Users.GetSubstitutions(UserId, true, context).Where(s => s.From <= now && now <= s.To)
                    .Select(s => s.UserId), context);
            }
        }

        /// <summary>
        /// The users of the nodes that the session's user manages.
        /// </summary>
        public SecurityMemberMessage GetCurrentUserManagedUsers()
        {
            using (var context = new DataAccessContext())
            {
                return ToMemberMessage(DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId).GetManagedUsers(UserId, context), context);
            }
        }

        /// <summary>
        /// The roles that hold the user, directly or through his nodes and groups.
        /// </summary>
        public List<Guid> GetUserSecurityRolesById(Guid userId)
        {
            using (var context = new DataAccessContext())
            {
                // GetUser runs first, so an unknown id throws ObjectNotFoundException instead of
                // yielding an empty list.
                return Users.GetUserRoles(GetUser(userId, context), context);
            }
        }

        public List<SimpleSecurityMemberMessage> GetGroupsWithUserById(Guid userId)
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId).GetGroupsWithMember(userId, context)
                    .Select(SecurityMemberAction.ToSimpleMessage).ToList();
            }
        }

        /// <summary>
        /// The users under the node whose extended properties match all the given ones, or any of
        /// them with IsOr.
        /// </summary>
        public List<SimpleUserMessage> GetUsersByExtendedProperties(UsersByExtendedPropertiesRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // The properties of all the tenant's users are read once and looked up per user. A
                // user without the key, or whose value differs even in case, does not match.
                Dictionary<Guid, Dictionary<string, string>> properties = Users.GetExtendedProperties(context);
                Func<Guid, KeyValuePair<string, string>, bool> has = (user, wanted) =>
                    properties.ContainsKey(user) && properties[user].ContainsKey(wanted.Key) && properties[user][wanted.Key] == wanted.Value;
                // An empty NodeId means the root node. With no wanted properties, IsOr returns
                // nobody (Any is false) and otherwise everybody (All is true).
                Guid nodeId = req.NodeId == Guid.Empty ? OrganizationNodeRequest.RootNodeId : req.NodeId;
                return DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId).GetNodeUsers(nodeId, context)
                    .Where(user => req.IsOr ? req.Properties.Any(p => has(user, p)) : req.Properties.All(p => has(user, p)))
                    .Select(user => ToSimpleMessage(GetUser(user, context), properties)).ToList();
            }
        }

        public List<SimpleSecurityRoleMessage> GetSecurityRolesWithUserById(Guid userId)
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId).GetRolesWithMember(userId, context)
                    .Select(role => new SimpleSecurityRoleMessage(role.Id, role.Name, role.Description, role.RoleType)).ToList();
            }
        }

        /// <summary>
        /// Whether the tenant has a user with this login name.
        /// </summary>
        public bool ExistsUser(string loginName, Guid securityProviderId)
        {
            using (var context = new DataAccessContext())
            {
                return Users.FillForLogon(new User { LoginName = loginName }, context);
            }
        }

        public List<SimpleSecurityMemberMessage> GetGroupsWithMemberById(Guid memberId)
        {
            return GetGroupsWithUserById(memberId);
        }

        /// <summary>
        /// The nodes the member manages.
        /// </summary>
        public List<SimpleSecurityMemberMessage> GetManagedByMemberById(Guid memberId)
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId).GetManagedNodes(memberId, context)
                    .Select(SecurityMemberAction.ToSimpleMessage).ToList();
            }
        }

        /// <summary>
        /// The users for whom the user stands in, and when.
        /// </summary>
        public List<SubstituteMessage> GetSubstitutedByUserById(Guid userId)
        {
            using (var context = new DataAccessContext())
            {
                return Users.GetSubstitutions(userId, true, context).Select(s => new SubstituteMessage { MemberId = s.UserId, From = s.From, To = s.To }).ToList();
            }
        }

        /// <summary>
        /// The node operations of the roles that hold the member directly.
        /// </summary>
        public List<OrganizationNodeOperationReference> GetNodeOperationPermissionsWithMemberById(Guid memberId)
        {
            using (var context = new DataAccessContext())
            {
                var roles = DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId);
                // An operation given by two roles of the member appears twice; the list is not
                // made distinct.
                return roles.GetRolesWithMember(memberId, context).SelectMany(role => SecurityRoleAction.GetNodeOperationReferences(roles, role.Id, context)).ToList();
            }
        }

        public List<ToolOperationReference> GetToolOperationPermissionsWithMemberById(Guid memberId)
        {
            using (var context = new DataAccessContext())
            {
                var roles = DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId);
                return roles.GetRolesWithMember(memberId, context).SelectMany(role => SecurityRoleAction.GetToolOperationReferences(roles, role.Id, context)).ToList();
            }
        }

        #endregion

        #region Stores

        /// <summary>
        /// Moves User to its NodeId.
        /// </summary>
        public UserRequestResponse MoveUser(NewUserRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // The user and the node are both checked before anything is written, so an unknown
                // id of either throws with no change stored.
                User user = GetUser(req.User.UserId, context);
                RequireNode(req.User.NodeId, context);
                user.NodeId = req.User.NodeId;
                Users.UpdateParentNode(user, context);
                // Logged after the move, so the entry carries the new node.
                OrganizationAction.Log(TenantId, UserId, user.NodeId, user.Id, user.Name, "Move", context);
            }
            return GetUser(req.User.UserId);
        }

        /// <summary>
        /// Creates an enabled user in the node; his login name is the name unless one is given.
        /// </summary>
        public UserRequestResponse CreateNewUser(NewUserRequest req)
        {
            // Checked before the context opens, so a bad name stores nothing.
            OrganizationAction.RequireName(req.Name);
            var user = new User(Guid.NewGuid())
            {
                TenantId = TenantId,
                NodeId = req.NodeId,
                Name = req.Name,
                LoginName = string.IsNullOrEmpty(req.LoginName) ? req.Name : req.LoginName,
                Email = req.Email,
                Description = req.Description,
                Enabled = true
            };
            using (var context = new DataAccessContext())
            {
                RequireNode(req.NodeId, context);
                Users.Create(user, context);
                GiveDefaultRoles(TenantId, user.Id, context);
                OrganizationAction.Log(TenantId, UserId, user.NodeId, user.Id, user.Name, "Create", context);
            }
            return GetUser(user.Id);
        }

        /// <summary>
        /// Makes a new user of the tenant a member of the tenant's default user roles.
        /// </summary>
        internal static void GiveDefaultRoles(Guid tenantId, Guid userId, DataAccessContext context)
        {
            DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(tenantId).UpdateMemberRoles(userId,
                DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(tenantId).GetDefaultUserRoles(context), context);
        }

        public void UpdateUserEnabledStateById(Guid userId, bool enabled)
        {
            using (var context = new DataAccessContext())
            {
                User user = GetUser(userId, context);
                user.Enabled = enabled;
                Users.Update(user, context);
                OrganizationAction.Log(TenantId, UserId, user.NodeId, user.Id, user.Name, enabled ? "Enable" : "Disable", context);
            }
        }

        /// <summary>
        /// Disables the user and takes him out of the tree, his groups and his roles; his past stays.
        /// </summary>
        public VoidResponse DeleteUser(UserRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                User user = GetUser(req.UserId, context);
                Users.Drop(user, context);
                // Logged before NodeId is cleared, so the entry records the node the user was in.
                OrganizationAction.Log(TenantId, UserId, user.NodeId, user.Id, user.Name, "Delete", context);
                // Guid.Empty is the node of a user outside the tree.
                user.NodeId = Guid.Empty;
                Users.UpdateParentNode(user, context);
                DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId).RemoveMember(user.Id, context);
                // An empty list removes every role the user holds.
                DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId).UpdateMemberRoles(user.Id, new List<Guid>(), context);
            }
            return new VoidResponse();
        }

        /// <summary>
        /// Updates the user's data and, where the request holds them, his roles, substitutes and
        /// extended properties.
        /// </summary>
        public UserRequestResponse UpdateUser(UserRequestResponse req)
        {
            OrganizationAction.RequireName(req.Name);
            using (var context = new DataAccessContext())
            {
                User user = GetUser(req.UserId, context);
                user.Name = req.Name;
                // An empty or null login name keeps the stored one; every other field is
                // overwritten, null included.
                user.LoginName = string.IsNullOrEmpty(req.LoginName) ? user.LoginName : req.LoginName;
                user.Email = req.Email;
                user.Description = req.Description;
                user.Enabled = req.Enabled;
                user.CalendarId = req.CalendarId;
                user.LdapPath = req.LdapPath;
                Users.Update(user, context);
                OrganizationAction.Log(TenantId, UserId, user.NodeId, user.Id, user.Name, "Update", context);
                // A null role set leaves the roles alone. The roles before and after the update
                // are compared by Id and only the difference goes to history: before {A, B} and
                // after {B, C} give Create for C and Delete for A.
                if (req.SecurityRoles != null)
                {
                    var roles = DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId);
                    List<SecurityRole> before = roles.GetRolesWithMember(user.Id, context);
                    // A RoleId that is no Guid string makes the Guid constructor throw
                    // FormatException.
                    roles.UpdateMemberRoles(user.Id, req.SecurityRoles.Role.Cast<SecurityRoleMessage.RoleRow>().Select(row => new Guid(row.RoleId)).ToList(), context);
                    List<SecurityRole> after = roles.GetRolesWithMember(user.Id, context);
                    foreach (SecurityRole role in after.Where(r => before.All(b => b.Id != r.Id)))
                        Users.CreateHistory(user, role, CrudOperation.Create, UserId, context);
                    foreach (SecurityRole role in before.Where(b => after.All(r => r.Id != b.Id)))
                        Users.CreateHistory(user, role, CrudOperation.Delete, UserId, context);
                }
                if (req.Substitutions != null)
                {
                    // The false flag reads the user's own substitutes, the same side the request's
                    // list replaces.
                    List<Substitution> before = Users.GetSubstitutions(user.Id, false, context);
                    List<Substitution> after = req.Substitutions.Select(s => new Substitution { UserId = user.Id, SubstituteId = s.MemberId, From = s.From, To = s.To }).ToList();
                    Users.UpdateSubstitutions(user.Id, after, context);
                    // Two substitutions are the same only with equal substitute and both dates;
                    // moving only To logs a Delete of the old one and a Create of the new one.
                    Func<Substitution, Substitution, bool> same = (a, b) => a.SubstituteId == b.SubstituteId && a.From == b.From && a.To == b.To;
                    foreach (Substitution substitution in before.Where(b => !after.Any(a => same(a, b))))
                        Users.CreateHistory(substitution, user, CrudOperation.Delete, UserId, context);
                    foreach (Substitution substitution in after.Where(a => !before.Any(b => same(a, b))))
                        Users.CreateHistory(substitution, user, CrudOperation.Create, UserId, context);
                }
                // A null dictionary leaves the extended properties untouched.
                if (req.ExtendedProperties != null)
                    Users.UpdateExtendedProperties(user.Id, req.ExtendedProperties, context);
            }
            return GetUser(req.UserId);
        }

        #endregion

        /// <summary>
        /// Builds the full response in one context; an unknown id throws from GetUser.
        /// </summary>
        private UserRequestResponse GetUser(Guid userId)
        {
            using (var context = new DataAccessContext())
            {
                User user = GetUser(userId, context);
                Dictionary<Guid, Dictionary<string, string>> properties = Users.GetExtendedProperties(context);
                // The tenant-wide map is copied into the serializable dictionary the message
                // carries; a user without entries gets an empty one.
                var extendedProperties = new XmlSerializableDictionary<string, string>();
                if (properties.ContainsKey(user.Id))
                    foreach (KeyValuePair<string, string> property in properties[user.Id])
                        extendedProperties.Add(property.Key, property.Value);
                var roles = new SecurityRoleMessage();
                foreach (SecurityRole role in DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId).GetRolesWithMember(user.Id, context))
                    SecurityRoleAction.AddRoleRow(roles, role);
                return new UserRequestResponse
                {
                    UserId = user.Id,
                    NodeId = user.NodeId,
                    Name = user.Name,
                    LoginName = user.LoginName,
                    Email = user.Email,
                    Description = user.Description,
                    Enabled = user.Enabled,
                    CalendarId = user.CalendarId,
                    LdapPath = user.LdapPath,
                    ExtendedProperties = extendedProperties,
                    NotificationServices = new Engine.NotificationAction(ActionGuid).GetNotifiers(null),
                    SecurityRoles = roles,
                    Memberships = SecurityMemberAction.ToMessage(DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId).GetGroupsWithMember(user.Id, context)),
                    Substitutions = Users.GetSubstitutions(user.Id, false, context)
                        .Select(s => new SubstituteMessage { MemberId = s.SubstituteId, From = s.From, To = s.To }).ToList()
                };
            }
        }

        /// <summary>
        /// Fill is taken to have found the user only when it set LoginName; a null login name
        /// throws ObjectNotFoundException.
        /// </summary>
        private User GetUser(Guid userId, DataAccessContext context)
        {
            var user = new User(userId);
            Users.Fill(user, context);
            if (user.LoginName == null)
                throw new ObjectNotFoundException(Resources.User + " " + userId);
            return user;
        }

        private void RequireNode(Guid nodeId, DataAccessContext context)
        {
            if (DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId).GetNode(nodeId, context) == null)
                throw new ObjectNotFoundException(Resources.OrganizationNode + " " + nodeId);
        }

        /// <summary>
        /// Ids that GetMember does not resolve are skipped rather than sent as empty members.
        /// </summary>
        private SecurityMemberMessage ToMemberMessage(IEnumerable<Guid> userIds, DataAccessContext context)
        {
            var nodes = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);
            return SecurityMemberAction.ToMessage(userIds.Select(id => nodes.GetMember(id, context)).Where(member => member != null));
        }

        private static SimpleUserMessage ToSimpleMessage(User user)
        {
            return new SimpleUserMessage { Id = user.Id, Name = user.Name, LoginName = user.LoginName, Email = user.Email, IsEnabled = user.Enabled };
        }

        private static SimpleUserMessage ToSimpleMessage(User user, Dictionary<Guid, Dictionary<string, string>> properties)
        {
            SimpleUserMessage message = ToSimpleMessage(user);
            if (properties.ContainsKey(user.Id))
                foreach (KeyValuePair<string, string> property in properties[user.Id])
                    message.ExtendedProperties.Add(property.Key, property.Value);
            return message;
        }
    }
}
