/*
 * Declares data access for SecurityRole records and their permissions on organization nodes,
 * packages and tools. Fill members return void and load lists into the passed role. Update members
 * write role lists per node, package or tool, limited by an operationsToUpdate list where one is
 * taken. Parallel Get members read roles back, limited by operationsToRetrieve. Three
 * CreateHistory overloads record a role change against a member, a package or a tool. History
 * reads take only the context, except the log-in reads, which also take a date range.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters
{
    /// <summary>
    /// Inherits the generic SecurityRole members from IDataAdapter&lt;SecurityRole&gt;.
    /// </summary>
    public interface ISecurityRoleDataAdapter : IDataAdapter<SecurityRole>
    {
        /// <summary>
        /// securityRoleId is nullable, unlike the Guid packageId, and operationsToUpdate names the
        /// package operations involved.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void DeleteSecurityPackageOperations(Guid packageId, Guid? securityRoleId, List<string> operationsToUpdate, DataAccessContext context);

        /// <summary>
        /// Overloaded: this one takes the role object, the next takes only its Guid.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        bool Exists(SecurityRole role, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        bool Exists(Guid roleId, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void FillOrganizationNodeOperationList(SecurityRole role, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void FillPackageOperationList(SecurityRole securityRole, DataAccessContext context);

        /// <summary>
        /// Takes the same role argument as FillPackageOperationList above; the name adds package
        /// names to what is loaded.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void FillPackageOperationListWithPackageName(SecurityRole securityRole, DataAccessContext context);

        /// <summary>
        /// Shorter overload of the next member, which adds getOnlyEnabledMembers.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void FillSecurityMembers(SecurityRole role, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void FillSecurityMembers(SecurityRole role, bool getOnlyEnabledMembers, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void FillToolOperationList(SecurityRole securityRole, DataAccessContext context);

        /// <summary>
        /// Node and package each have a UsedRoles read and a SecurityRoles read, further down, with
        /// identical parameters; tools have only GetToolUsedRoles.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityRole> GetOrganizationNodeUsedRoles(Guid nodeId, List<string> operationsToRetrieve, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityRole> GetPackageUsedRoles(Guid packageId, List<string> operationsToRetrieve, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityRole> GetRoles(List<Guid> roleIds, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityRole> GetRoles(SecurityRoleListConstraints constraints, DataAccessContext context);

        /// <summary>
        /// Returns IEnumerable&lt;User&gt; rather than a List, unlike the other role reads.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        IEnumerable<User> GetRoleUsers(SecurityRole role, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityRole> GetToolUsedRoles(string toolName, DataAccessContext context);

        /// <summary>
        /// Writes the whole roles list for one node; operationsToUpdate limits which operations are
        /// written. The package version below has the same shape.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void UpdateOrganizationNodeSecurityRoles(Guid nodeId, List<SecurityRole> roles, List<string> operationsToUpdate, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void UpdatePackageSecurityRoles(Guid packageId, List<SecurityRole> roles, List<string> operationsToUpdate, DataAccessContext context);

        /// <summary>
        /// Unlike DeleteSecurityPackageOperations above, it takes a full SecurityRole and its list
        /// is named operationsToDelete.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void UpdateSecurityPackageOperations(Guid packageId, SecurityRole securityRole, List<string> operationsToDelete, DataAccessContext context);

        /// <summary>
        /// Two tool writes: this one writes one role's operations for a named tool;
        /// UpdateToolSecurityRoles below writes a list of roles for it.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void UpdateToolOperationList(SecurityRole securityRole, string toolName, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void UpdateToolSecurityRoles(string toolName, List<SecurityRole> roles, DataAccessContext context);

        /// <summary>
        /// isAllowed and applyInheritance are nullable, so a history entry can leave either unset;
        /// the tool overload below has no applyInheritance at all.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void CreateHistory(SecurityRole securityRole, SecurityMember securityMember, string memberOperation, bool? isAllowed, 
            bool? applyInheritance, CrudOperation action, Guid userId, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void CreateHistory(SecurityRole securityRole, PackageBase package, string packageOperation, bool? isAllowed, bool? applyInheritance, 
            CrudOperation action, Guid userId, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void CreateHistory(SecurityRole securityRole, string toolName, string toolOperation, bool? isAllowed, CrudOperation action, Guid userId, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityRole> GetOrganizationNodeSecurityRoles(Guid nodeId, List<string> operationsToRetrieve, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<SecurityRole> GetPackageSecurityRoles(Guid packageId, List<string> operationsToRetrieve, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<RoleMembershipHistory> GetRolPermissionsHistory(DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<OrganizationNodePermissionHistory> GetNodePermissionHistory(OrganizationNode organizationNode, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<ToolPermissionHistory> GetToolPermissionHistory(DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<ManagerHistory> GetManagerPermissionHistory(DataAccessContext context);
        
        /// <summary>
        /// The only member here whose DataAccessContext is not the last parameter; from and to
        /// follow it.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<ToolLogEntry> GetLogInAttemptsHistory(DataAccessContext context, DateTime from, DateTime to);
    }
}
