/*
 * Declares data access for SecurityMember records on top of IDataAdapter<SecurityMember>. It
 * covers existence checks, container and manager relationships, supervised items, lookups by id
 * list, login name or display name, and two history reads. Several lookups take an onlyEnabled
 * flag. GetMembers has four overloads: three build on one another, each adding one more bool
 * filter before the context, and a fourth takes a SecurityMemberListConstraints object instead.
 */
using System;
using System.Collections.Generic;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Organization;
using System.Xml.Serialization;

namespace Fennorix.DataLayer.Security.SecurityMemberDataAdapters
{
    public interface ISecurityMemberDataAdapter:
        IDataAdapter<SecurityMember>
    {
        /// <summary>
        /// Tests an ITemplateRoleMember, not a SecurityMember, for existence.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        bool Exists(ITemplateRoleMember rolMember, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMemberContainers(SecurityMember member, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMemberManagedMembers(SecurityMember member, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMemberManagers(SecurityMember member, bool onlyEnabled, DataAccessContext context);

        /// <summary>
        /// Despite the plural name it returns a single OrganizationNode, not a list.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        OrganizationNode GetMemberParents(SecurityMember member, DataAccessContext context);

        /// <summary>
        /// The shortest of three overloads; excludeNodes and then excludeSystemMembers are added
        /// one at a time in the next two.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMembers(List<Guid> memberIds, bool onlyEnabled, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMembers(List<Guid> memberIds, bool onlyEnabled, bool excludeNodes, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMembers(List<Guid> memberIds, bool onlyEnabled, bool excludeNodes, bool excludeSystemMembers, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMembers(SecurityMemberListConstraints constraints, DataAccessContext context);

        /// <summary>
        /// useLike is a flag shared with the other name lookups below; only GetMembersByLoginOrName
        /// also takes an int amount.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMembersByLoginName(string loginName, bool useLike, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMembersByLoginOrName(string loginName, bool useLike, int amount, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMembersByName(string name, bool useLike, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMemberSupervisedItems(SecurityMember member, bool onlyEnabled, DataAccessContext context);

        /// <summary>
        /// Recursive counterpart of GetMemberSupervisedItems with the same parameters.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityMember> GetMemberSupervisedItemsRecursive(SecurityMember member, bool onlyEnabled, DataAccessContext context);

        /// <summary>
        /// Takes only the context, so it returns history without any member or package filter;
        /// GetSubstitutionHistory below does the same.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<PackagePermissionHistory> GetPackagePermissionHistory(DataAccessContext context);
        
        [ConnectionHandling(ConnectionState.Close)]
        List<SubstitutionHistory> GetSubstitutionHistory(DataAccessContext context);
    }
}
