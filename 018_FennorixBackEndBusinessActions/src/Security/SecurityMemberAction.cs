using Fennorix.BusinessLayer.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The security members of the session's tenant (nodes, groups and users) and the users each
    /// stands for.
    /// </summary>
    public class SecurityMemberAction : BaseActionWithSession
    {
        public SecurityMemberAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// Fetched from the factory on every read, always for the current TenantId.
        /// </summary>
        private OrganizationNodeDataAdapter Nodes => DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);

        /// <summary>
        /// The members the request lists, or all of them, of its type, whose name passes its filter
        /// and who hold all its extended properties.
        /// </summary>
        public SecurityMemberMessage GetSecurityMembers(SecurityMembersListRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // FindMembers only chains lazy filters, so ToMessage must enumerate them before
                // the context is disposed.
                return ToMessage(FindMembers(req, context));
            }
        }

        /// <summary>
        /// The members of the request as the pickers read them.
        /// </summary>
        public List<SimpleSecurityMemberMessage> GetSimpleSecurityMembers(SecurityMembersListRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // ToList runs the lazy filters while the context is still open; returning the bare
                // query would enumerate it after disposal.
                return FindMembers(req, context).Select(ToSimpleMessage).ToList();
            }
        }

        /// <summary>
        /// Builds a deferred query: nothing is read from the member list until the caller
        /// enumerates it. A null or empty id list means every member, not none.
        /// </summary>
        private IEnumerable<SecurityMember> FindMembers(SecurityMembersListRequest req, DataAccessContext context)
        {
            IEnumerable<SecurityMember> members = Nodes.GetMembers(context);
            if (req.MembersToRetrieve != null && req.MembersToRetrieve.Count > 0)
                members = members.Where(member => req.MembersToRetrieve.Contains(member.Id));
            if (!req.IncludeDisabled)
                members = members.Where(member => member.Enabled);
            if (req.MemberType.HasValue)
                members = members.Where(member => member.MemberType == req.MemberType.Value || !req.IsMemberTypeExclusive && member.MemberType == SecurityMemberType.OrganizationNode);
            if (!string.IsNullOrEmpty(req.FilterName))
                members = members.Where(member => Matches(member.Name, req.FilterName, req.FilterOperator ?? ListFilterOperator.Contains));
            if (req.ExtendedProperties != null && req.ExtendedProperties.Count > 0)
            {
                // The extended properties of all users are read once here, not once per member.
                Dictionary<Guid, Dictionary<string, string>> properties = DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).GetExtendedProperties(context);
                // A member with no entry in the properties is dropped. Every requested key must be
                // present with exactly the requested value, compared ordinally and
                // case-sensitively.
                members = members.Where(member => properties.ContainsKey(member.Id) && req.ExtendedProperties.All(p => properties[member.Id].TryGetValue(p.Key, out string value) && value == p.Value));
            }
            return members;
        }

        /// <summary>
        /// The members of the request as the sites' and public services' member models.
        /// </summary>
        public List<Fennorix.BusinessLayer.Models.Security.SecurityMemberModel> GetSecurityMembersModel(SecurityMembersListRequest req)
        {
            return GetSecurityMembers(req).SecurityMember
                .Select(row => new Fennorix.BusinessLayer.Models.Security.SecurityMemberModel { Id = new Guid(row.MemberId), Name = row.Name, IsEnabled = row.Enabled, IsGroup = row.IsGroup, IsNode = row.IsNode })
                .ToList();
        }

        public List<Guid> ResolveOrganizationNodeMember(AnonymousRequest<Guid> req)
        {
            using (var context = new DataAccessContext())
            {
                return Nodes.GetNodeUsers(req.InnerRequest, context);
            }
        }

        public List<Guid> ResolveSecurityMember(AnonymousRequest<Guid> req)
        {
            using (var context = new DataAccessContext())
            {
                return ResolveUsers(req.InnerRequest, context);
            }
        }

        public List<SimpleSecurityMemberMessage> GetSecurityMembersById(AnonymousRequest<List<Guid>> req)
        {
            using (var context = new DataAccessContext())
            {
                // Unknown ids are skipped without error. The result keeps the request's order and
                // any repeated ids.
                return req.InnerRequest.Select(id => Nodes.GetMember(id, context)).Where(member => member != null).Select(ToSimpleMessage).ToList();
            }
        }

        public SimpleSecurityMemberMessage GetSecurityMemberById(Guid memberId)
        {
            using (var context = new DataAccessContext())
            {
                SecurityMember member = Nodes.GetMember(memberId, context);
                // Unlike the list lookup, an unknown single id throws, with the id as its message.
                if (member == null)
                    throw new ObjectNotFoundException(memberId.ToString());
                return ToSimpleMessage(member);
            }
        }

        /// <summary>
        /// The enabled users who may do the operation on the node.
        /// </summary>
        public SecurityMemberMessage GetUsersWithNodeOperation(SecurityMemberstWithPermissionRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var users = DataAdapterFactory.Instance.GetUserDataAdapter(TenantId);
                // Null means no restriction to the users the session's user manages.
                IEnumerable<Guid> managed = req.ManagedOnly ? Nodes.GetManagedUsers(UserId, context) : null;
                // The node's security descriptor is read once for each enabled user, after the
                // cheaper type, enabled and managed checks.
                return ToMessage(Nodes.GetMembers(context).Where(member => member.MemberType == SecurityMemberType.User && member.Enabled
                    && (managed == null || managed.Contains(member.Id))
                    && users.GetOrganizationNodeSecurityDescriptor(new User(member.Id), req.NodeId, context).Contains(req.Operation)));
            }
        }

        /// <summary>
        /// The enabled users a member stands for: a user himself, a group's users at any depth, a
        /// node's users and those of the nodes below it.
        /// </summary>
        internal List<Guid> ResolveUsers(Guid memberId, DataAccessContext context)
        {
            SecurityMember member = Nodes.GetMember(memberId, context);
            // An unknown id resolves to no users rather than throwing.
            if (member == null)
                return new List<Guid>();
            if (member is OrganizationNode)
                return Nodes.GetNodeUsers(member.Id, context);
            if (member is Group)
                return DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId).GetGroupUsers((Group)member, context)
                    .Where(user => user.Enabled).Select(user => user.Id).ToList();
            // Anything that is neither a node nor a group is the member itself, kept only while
            // enabled.
            return member.Enabled ? new List<Guid> { member.Id } : new List<Guid>();
        }

        public static SecurityMemberMessage ToMessage(IEnumerable<SecurityMember> members)
        {
            var message = new SecurityMemberMessage();
            foreach (SecurityMember member in members)
            {
                SecurityMemberMessage.SecurityMemberRow row = message.SecurityMember.NewSecurityMemberRow();
                row.MemberId = member.Id.ToString();
                row.Name = member.Name;
                row.Description = member.Description;
                row.LdapPath = member.LdapPath;
                // Email is null for groups and nodes. IsWorkQueue below is false for anything but
                // a node.
                row.Email = (member as User)?.Email;
                row.Enabled = member.Enabled;
                row.IsGroup = member is Group;
                row.IsNode = member is OrganizationNode;
                row.IsWorkQueue = member is OrganizationNode && ((OrganizationNode)member).IsWorkQueue;
                message.SecurityMember.AddSecurityMemberRow(row);
            }
            return message;
        }

        public static SimpleSecurityMemberMessage ToSimpleMessage(SecurityMember member)
        {
            var node = member as OrganizationNode;
            return new SimpleSecurityMemberMessage(member.Id, member.Name, member.Description, member is Group, node != null, node != null && node.IsWorkQueue);
        }

        /// <summary>
        /// Equal and StartsWith match as named, and every other operator is a contains. All three
        /// ignore case ordinally: the filter "ad" matches "Admins" with StartsWith, and also
        /// "Read-only" with Contains. A null name works only with Equal; the other two throw.
        /// </summary>
        private static bool Matches(string name, string filter, ListFilterOperator filterOperator)
        {
            switch (filterOperator)
            {
                case ListFilterOperator.Equal:
                    return string.Equals(name, filter, StringComparison.OrdinalIgnoreCase);
                case ListFilterOperator.StartsWith:
                    return name.StartsWith(filter, StringComparison.OrdinalIgnoreCase);
                default:
                    return name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }
    }
}
