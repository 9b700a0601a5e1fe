using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.PackageLinkDataAdapters
{
    /// <summary>
    /// Defines the interface for package data adapters
    /// </summary>
    public interface IPackageLinkDataAdapter : IDataAdapter<PackageLink>
    {
        /// <summary>
        /// Moves the link one position in the given direction among its siblings, changing the
        /// order links are shown in; the link must already be stored.
        /// </summary>
        void MoveLink(PackageLink link, MoveDirection direction, DataAccessContext context);

        /// <summary>
        /// Returns a boolean that indicates if the user has permissions to see the link
        /// </summary>
        bool HasUserPermissionsToSeeLink(User user, PackageLink link, DataAccessContext context);
        /// <summary>
        /// Returns public links with given Url
        /// </summary>
        List<PackageLink> GetPublicPackageLinksByUrl(string url, DataAccessContext context);
        /// <summary>
        /// Returns all the links for the specified package
        /// </summary>
        List<PackageLink> GetPackageLinks(PackageBase package, User owner, DataAccessContext context);

        /// <summary>
        /// Returns all the links (top level) for the specified package and adds the additional restrictions to each link returned
        /// </summary>
        List<PackageLink> GetPackageLinksWithRestrictions(PackageBase package, User owner, DataAccessContext context);

        /// <summary>
        /// Returns all the links that have Permission for the given role
        /// </summary>
        List<PackageLink> GetPackageLinksWithPermissionsForRole(SecurityRole role, DataAccessContext context);

        /// <summary>
        /// Returns all the links restricted by permission (by user also) for the given package
        /// </summary>
        List<PackageLink> GetPackageLinksRestrictedByPermissions(PackageBase package, User user, DataAccessContext context);

        /// <summary>
        /// Updates the PackageLink whit the new parent
        /// </summary>
        void UpdateParent(PackageLink link, PackageLink parentLink, DataAccessContext context);

        /// <summary>
        /// Returns the children links for the specified link
        /// </summary>
        List<PackageLink> GetPackageLinkChildren(PackageLink link, DataAccessContext context);

        /// <summary>
        /// Deletes all links form the specified package
        /// </summary>
        void DropPackageLinks(Guid packageId, User owner, DataAccessContext context);

        /// <summary>
        /// Adds the link and/or recursively creates its respective child nodes to the database
        /// </summary>
        void CreatePackageLinkTree(PackageLink packageLink, User owner, int linkIndex, DataAccessContext context);
    }
}
