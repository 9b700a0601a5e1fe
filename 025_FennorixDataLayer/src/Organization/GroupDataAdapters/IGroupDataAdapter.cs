/*
 * Declares storage access for Group objects and their organization members: filling managers,
 * memberships, roles and security members onto passed objects, resolving nodes or members into
 * users, updating managers, roles and members, and writing history records. Fill and Update
 * members return nothing and work on the object they receive, while Get and Resolve members return
 * new lists. History members take a CrudOperation and the acting user's Guid, so callers must
 * supply both with each change.
 */
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Organization.GroupDataAdapters
{
    /// <summary>
    /// DataAdapter for Group objects.
    /// </summary>
    public interface IGroupDataAdapter : IDataAdapter<Group>
    {
        #region ' Interface '
        /// <summary>
        /// Fill members return nothing, so callers read the loaded data from the passed object
        /// afterward.
        /// </summary>
        void FillManager(Group securityGroup, DataAccessContext context);
        void FillMemberships(OrganizationMember member, DataAccessContext context);
        void FillRoles(OrganizationMember member, DataAccessContext context);
        /// <summary>
        /// Three overloads widen step by step: this one takes no filter, the next adds an
        /// enabled-only flag, the last also a nullable member type.
        /// </summary>
        void FillSecurityMembers(Group group, DataAccessContext context);
        void FillSecurityMembers(Group group, bool getOnlyEnabledMembers, DataAccessContext context);
        /// <summary>
        /// A null memberType is allowed by the signature; getOnlyEnabledMembers limits the result
        /// to enabled members.
        /// </summary>
        void FillSecurityMembers(Group group, SecurityMemberType? memberType, bool getOnlyEnabledMembers, DataAccessContext context);
        List<SecurityMember> GetGroupsWithMember(SecurityMember member, DataAccessContext context);

        /// <summary>
        /// Gets all the users in the group and its subgroups.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="excludeSubNodeMembers">if set to <c>true</c> excludes sub node members.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        List<User> GetGroupUsers(Group group, bool excludeSubNodeMembers, DataAccessContext context);

        /// <summary>
        /// Gets all the group members
        /// </summary>
        /// <param name="group"></param>
        /// <param name="context"></param>
        List<User> GetGroupUsers(Group group, DataAccessContext context);

        /// <summary>
        /// Same filters as the widest FillSecurityMembers overload, but returns ids instead of
        /// filling the group.
        /// </summary>
        List<Guid> GetSecurityMembers(Group group, SecurityMemberType? memberType, bool getOnlyEnabledMembers, DataAccessContext context);
        /// <summary>
        /// Takes only a node Guid and returns a User list, so callers need not load the node first.
        /// </summary>
        List<User> ResolveOrganizationNodeMember(Guid nodeId, DataAccessContext context);
        /// <summary>
        /// Like the node resolver but keyed by a security member Guid.
        /// </summary>
        List<User> ResolveSecurityMember(Guid memberId, DataAccessContext context);
        void UpdateManagers(Group securityGroup, DataAccessContext context);
        void UpdateRoles(OrganizationMember persistibleObject, DataAccessContext context);
        void UpdateSecurityMembers(Group securityGroup, DataAccessContext context);

        /// <summary>
        /// Records a role change on a group; the overload after it records a member change, telling
        /// them apart by parameter order and type.
        /// </summary>
        void CreateHistory(Group group, SecurityRole securityRole, CrudOperation action, Guid userId, DataAccessContext context);
        void CreateHistory(SecurityMember member, Group group, CrudOperation action, Guid userId, DataAccessContext context);
        /// <summary>
        /// Manager changes get their own history member, separate from role and membership history.
        /// </summary>
        void CreateManagerHistory(Group group, SecurityMember securityManager, CrudOperation action, Guid userId, DataAccessContext context);
        /// <summary>
        /// Takes no filter besides the context and returns membership history records.
        /// </summary>
        List<GroupMembershipHistory> GetGroupsHistoryPermissions(DataAccessContext context);
        #endregion
    }
}
