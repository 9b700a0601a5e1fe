/*
 * Declares the data-access contract for User records, adding to the generic IDataAdapter<User>
 * members. It adds queries for substitution links, manager relationships, member-to-user
 * resolution, security descriptors, logon lookups and extended-property searches, plus history
 * writes. Every member takes a DataAccessContext as its last parameter and carries
 * ConnectionHandling(ConnectionState.Close). The Fill and Update members return void or bool, so
 * their output goes back through the User argument. The three CreateHistory overloads differ only
 * in what the user is recorded against: a security role, an organization node or a substitution.
 */
using System;
using System.Collections.Generic;
using Qframework.Common;
using Qframework.Common.Collections;
using Qframework.Common.DataLayer;
using Fennorix.Common;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Multitenancy;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Statistics;
using Fennorix.BusinessLayer.Organization.OfficeDays;

namespace Fennorix.DataLayer.Organization.UserDataAdapters
{
    /// <summary>
    /// Inherits the generic User persistence members from IDataAdapter&lt;User&gt;; the members
    /// below are specific to users.
    /// </summary>
    public interface IUserDataAdapter:
        IDataAdapter<User>
    {
        /// <summary>
        /// Returns full User objects for the given user; GetSubstitutes below takes the same
        /// arguments and returns the other side of the relation.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetSubstituted(User user, DataAccessContext context);

        /// <summary>
        /// Unlike its neighbours, it works from raw ids, is scoped by an explicit tenantId and is
        /// typed only as IEnumerable&lt;Guid&gt;, so callers should not assume a List.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        IEnumerable<Guid> GetUserSubstitutedMembers(Guid userId, Guid tenantId, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetSubstitutes(User user, DataAccessContext context);

        /// <summary>
        /// Argument order matters: the first User is tested as substitute of the second, so
        /// swapping them asks a different question.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        bool IsSubstitute(User substitute, User substituted, DataAccessContext context);

        /// <summary>
        /// Takes a SecurityMember rather than a User yet returns Users; GetDirectManagers below has
        /// the identical signature.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetManagersOf(SecurityMember member, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetDirectManagers(SecurityMember member, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetManagedUsers(SecurityMember member, DataAccessContext context);

        /// <summary>
        /// Argument order matters: manager first, managed second.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        bool IsManagerOf(User manager, User managed, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetUsersFromMember(SecurityMember member, DataAccessContext context);

        /// <summary>
        /// List form of GetUsersFromMember, resolving several members in one call into a single
        /// List&lt;User&gt;.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetUsersFromMembers(List<SecurityMember> members, DataAccessContext context);

        /// <summary>
        /// Takes no filter besides the context and returns a plain count rather than the users
        /// themselves.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        int GetEnabledUserCount(DataAccessContext context);

        /// <summary>
        /// The result maps each string key to a list of strings, the same shape that
        /// ISessionDataAdapter.CreateNewSession accepts as its securityDescriptor.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        Dictionary<string, List<string>> GetSecurityDescriptor(User user, DataAccessContext context);

        /// <summary>
        /// The narrower descriptors here and below return a flat List&lt;string&gt; for one tool
        /// (by name), one organization node or one package.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<string> GetToolSecurityDescriptor(User user, string toolName, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<string> GetOrganizationNodeSecurityDescriptor(User user, OrganizationNode node, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<string> GetPackageSecurityDescriptor(User user, Package package, DataAccessContext context);

        /// <summary>
        /// Returns role ids only; GetUserGroups below does the same for groups, so callers must
        /// load the objects separately.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<Guid> GetUserRoles(User user, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<Guid> GetUserGroups(User user, DataAccessContext context);

        /// <summary>
        /// The bool result and the passed User are the only outputs; FillForExternalLogon below has
        /// the same shape for external logons.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        bool FillForLogon(User user, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        bool FillForExternalLogon(User user, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void SetExternalProviderKey(User user, DataAccessContext context);

        /// <summary>
        /// Overloaded with the next member; the two differ only in whether the property value is an
        /// int or a string.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetUsersByExtendedProperty(string propertyName, int value, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetUsersByExtendedProperty(string propertyName, string value, DataAccessContext context);

        /// <summary>
        /// Searches several name/value pairs at once, with isOr choosing how the pairs are
        /// combined.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetUsersByExtendedProperties(XmlSerializableDictionary<string, string> properties, bool isOr, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<User> GetUsersWithNodeOperation(OrganizationNode node, string operation, DataAccessContext context);

        /// <summary>
        /// Takes a list of SecurityRole objects, named permissions, and returns the matching users
        /// as one list.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<User> ResolveAllowedUsers(List<SecurityRole> permissions, DataAccessContext context);

        /// <summary>
        /// Returns Substitution records rather than Users, unlike GetSubstituted above.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<Substitution> GetSubstitutedByUser(User user, DataAccessContext context);

        /// <summary>
        /// FillSubstitutions loads into the User and UpdateSubstitutions below writes back from it;
        /// both return void.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void FillSubstitutions(User user, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void UpdateSubstitutions(User user, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<NodeOperationTracking> GetNodeOperationTracking(User user, DataAccessContext context);

        /// <summary>
        /// userId is passed separately from the User argument, and action is a CrudOperation.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void CreateHistory(User user, SecurityRole securityRole, CrudOperation action, Guid userId, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void CreateHistory(User user, OrganizationNode parentNode, CrudOperation action, Guid userId, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void CreateHistory(Substitution substitution, User user, CrudOperation action, Guid userId, DataAccessContext context);
    }
}
