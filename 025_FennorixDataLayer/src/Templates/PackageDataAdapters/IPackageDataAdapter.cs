using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.PackageDataAdapters
{
    /// <summary>
    /// Defines the interface for package data adapters
    /// </summary>
    public interface IPackageDataAdapter : IDataAdapter<PackageBase>
    {
        /// <summary>
        /// Updates the content of the provided package
        /// </summary>
        void UpdatePackageContent(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Verifies that the provided package can be removed from the database.
        /// </summary>
        void VerifyPackageCanBeDeleted(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Completes the provided package with data from the database
        /// </summary>
        void FillData(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Completes the provided package with data from the database
        /// </summary>
        void FillData(PackageBase packageBase, PackageInfoFillStyle fillStyle, DataAccessContext context);

        /// <summary>
        /// Completes the provided package and its children with data from the database, filters data if provided
        /// </summary>
        void FillDataWholeBranch(PackageBase packageBase, List<string> dataTypes, DataAccessContext context);

        /// <summary>
        /// Completes the provided package with roles from the database
        /// </summary>
        void FillRoles(PackageBase packageBase, DataAccessContext context);
        
        /// <summary>
        /// Completes the provided package with roles from the database
        /// </summary>
        void FillRoles(PackageBase packageBase, PackageInfoFillStyle fillStyle, DataAccessContext context);

        /// <summary>
        /// Completes the provided package and its children with Roles data (Role, Role.Group and Role.Group.Tenant) from the database
        /// </summary>
        void FillRolesWholeBranch(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Looks up the package Guid from its numeric correlative id, so callers can resolve the
        /// long identifier used elsewhere into the key the other members of this interface take.
        /// </summary>
        Guid GetPackageId(long correlativeId, DataAccessContext context);

        /// <summary>
        /// Add a new Log entry to the database related to a package.
        /// Used for the most complex events when an update call is not enough
        /// </summary>
        void WriteLogEntry(string source,
                           string actionName,
                           Guid userId,
                           Guid packageId,
                           string ipAddress,
                           string macAddress,
                           string comment,
                           DataAccessContext context);

        /// <summary>
        /// Return the log entries associated with a package.
        /// </summary>
        List<PackageLogEntry> GetLogEntries(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Return true if the provided Package already is in the Package Log limit.
        /// The limit can be changed from the Provisioning Table -> table_parameter.
        /// </summary>
        bool IsValidPackageLogEntriesCount(PackageBase packageBase, int entriesCount, DataAccessContext context);

        /// <summary>
        /// Updates the checkout user for a package
        /// </summary>
        void UpdateCheckoutUser(PackageBase packageBase, User user, DataAccessContext context);

        /// <summary>
        /// Locks a package for modification
        /// </summary>
        void LockPackage(Guid packageId, DataAccessContext context);

        /// <summary>
        /// Marks a package as checked in
        /// </summary>
        void SetCheckedInState(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Releases a package from lock
        /// </summary>
        void ReleasePackage(Guid packageId, DataAccessContext context);

        /// <summary>
        /// Interacts with database to update the package's ownership info
        /// </summary>
        void UpdateOwnerInfo(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Get the Worklets from a Package
        /// </summary>
        void FillWorklets(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Get the Custom Forms from a Package
        /// </summary>
        void FillCustomForms(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Get the Integrations from a Package
        /// </summary>
        void FillIntegrations(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Get the Events from a Package
        /// </summary>
        void FillEvents(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Get the Data Domains from a Package
        /// </summary>
        void FillDataDomain(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Returns the user who currently has the package checked out, the counterpart of
        /// UpdateCheckoutUser; callers reading this should expect it to reflect the most recent
        /// checkout update.
        /// </summary>
        User GetCheckoutUser(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Returns a sorted list of all package children that the user has permissions over
        /// </summary>
        List<Guid> GetPackageChildrenRestrictedByPermission(Guid packageId, Guid userId, string requiredOperation, DataAccessContext context);

        /// <summary>
        /// Returns a sorted list of all package child versions that the user has permissions over
        /// </summary>
        List<Guid> GetPackageChildVersionsRestrictedByPermission(Guid packageId, Guid userId, string requiredOperation, DataAccessContext context);

        /// <summary>
        /// Completes the provided package children from the package list with additional info, from the database
        /// </summary>
        void FillChildrenForTree(PackageBase packageBase, List<Guid> childsToRetrieve, DataAccessContext context);

        /// <summary>
        /// Returns packages owned by the provided user
        /// </summary>
        List<PackageBase> GetPackagesOwnedByUser(User user, DataAccessContext context);

        /// <summary>
        /// Returns packages created by the provided user
        /// </summary>
        List<PackageBase> GetPackagesCreatedByUser(User user, DataAccessContext context);

        /// <summary>
        /// Returns packages modified by the provided user
        /// </summary>
        List<PackageBase> GetPackagesModifiedByUser(User user, DataAccessContext context);

        /// <summary>
        /// Returns packages checked out by the provided user
        /// </summary>
        List<PackageBase> GetPackagesCheckedOutByUser(User user, DataAccessContext context);

        /// <summary>
        /// Returns the ids of the packages above the given package, the base packages that Parents
        /// fills and GetParents methods on other adapters read from.
        /// </summary>
        List<Guid> GetPackageParents(Guid packageId, DataAccessContext context);

        /// <summary>
        /// Returns a package of the specified type from the database
        /// </summary>
        PackageBase GetPackageById(Guid packageId, DataAccessContext context);

        /// <summary>
        /// Returns log entries associated with packages created by the provided user, ordered descending by timestamp
        /// </summary>
        List<PackageLogEntry> GetLogEntriesWithUser(User user, DataAccessContext context);

        /// <summary>
        /// Returns true if the provided Package already exists in the database
        /// </summary>
        bool Exists(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Returns true if the provided Package Link already exists in the database
        /// </summary>
        bool Exists(PackageLink packageLink, DataAccessContext context);

        /// <summary>
        /// Returns true if the provided Package exists in the database
        /// </summary>
        bool Exists(Guid packageId, DataAccessContext context);

        /// <summary>
        /// Completes the provided package with its items from the database.
        /// </summary>
        void FillItems(PackageBase packageBase, DataAccessContext context);
        /// <summary>
        /// Persists the package together with its content; deleteItems controls whether stored
        /// items are removed as part of the update, so passing true on a partially filled package
        /// can drop items that were never loaded.
        /// </summary>
        void UpdateAll(PackageBase persistibleObject, bool deleteItems, DataAccessContext context);
        /// <summary>
        /// Completes the provided package a list of Validations (inherited and base) from the database
        /// </summary>
        void FillValidations(PackageBase packageBase, DataAccessContext context);
        /// <summary>
        /// Completes the provided package with its bots from the database.
        /// </summary>
        void FillBots(PackageBase packageBase, DataAccessContext context);
        /// <summary>
        /// Completes the provided package with its template parameters from the database.
        /// </summary>
        void FillTemplateParameters(PackageBase packageBase, DataAccessContext context);
        /// <summary>
        /// Reads the temporary package state stored for the package, as a request/response message
        /// rather than the raw element returned by GetPackageTempElement.
        /// </summary>
        PackageRequestResponse GetPackageTemp(PackageBase packageBase, DataAccessContext context);
        /// <summary>
        /// Reads the temporary package state stored for the package of that id.
        /// </summary>
        PackageRequestResponse GetPackageTemp(Guid packageId, DataAccessContext context);
        /// <summary>
        /// Writes the temporary package state carried by the request back to the database; pairs
        /// with GetPackageTemp.
        /// </summary>
        void UpdatePackageTemp(PackageRequestResponse packageRequest, DataAccessContext context);
        /// <summary>
        /// Updates the temp value within the database.
        /// </summary>
        void UpdatePackageTempElement(Guid packageId, string packageTemp, DateTime tempLastModified, DataAccessContext context);
        /// <summary>
        /// Sets the temp value of the package to empty.
        /// </summary>
        void ClearPackageTemp(Guid packageId, DataAccessContext context);
        /// <summary>
        /// Gets the Xml Temp element from the database.
        /// </summary>
        string GetPackageTempElement(Guid packageId, DataAccessContext context);
        /// <summary>
        /// Gets a dictionary with name and description by version id
        /// </summary>
        Dictionary<Guid, string> GetTemplateVersionNames(List<Guid> versionIdList,  DataAccessContext context);
        /// <summary>
        /// Gets a list with user recent templates
        /// </summary>
        List<Guid> GetUserRecentTemplateVersions(Guid userId, DataAccessContext context);
    }

    /// <summary>
    /// Selects how far a fill reaches from the given package: that package alone, its children, or
    /// its parents.
    /// </summary>
    public enum PackageInfoFillStyle
    {
        /// <summary>
        /// Only the provided package itself is filled.
        /// </summary>
        SingleNode,
        /// <summary>
        /// The provided package and the packages below it are filled.
        /// </summary>
        Children,
        /// <summary>
        /// The provided package and its base packages are filled.
        /// </summary>
        Parents,
    }
}
