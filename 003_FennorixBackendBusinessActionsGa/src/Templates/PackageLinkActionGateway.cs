/*
 * Forwards package link operations to PackageLinkAction, which is rebuilt from ActionId on each
 * property read. The methods split into My-prefixed calls, which take Guid or string items, and
 * package-scoped calls. The package-scoped calls take their identifiers from a
 * PackageItemRequest's ItemId and PackageId or from a SimplePackageRequestResponse's PackageId.
 * Permission checks return the action's bool directly.
 */
using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class PackageLinkActionGateway : BaseGateway
    {
        /// <summary>
        /// Each read constructs a fresh PackageLinkAction bound to the current ActionId.
        /// </summary>
        PackageLinkAction PackageLinkAction { get { return new PackageLinkAction(ActionId); } }

        public List<PackageLinkMessage> GetMyPackageLinks(VoidRequest req)
        {
            return PackageLinkAction.GetMyPackageLinks(req);
        }

        public PackageLinkMessage UpdateMyPackageLink(PackageLinkMessage req)
        {
            return PackageLinkAction.UpdateMyPackageLink(req);
        }

        public PackageLinkMessage MoveMyPackageLink(PackageLinkMoveRequest req)
        {
            return PackageLinkAction.MoveMyPackageLink(req);
        }

        public VoidResponse UpdateMyPackageLinkParent(PackageLinkMessage req)
        {
            return PackageLinkAction.UpdateMyPackageLinkParent(req);
        }

        /// <summary>
        /// Returns nothing, unlike the other update methods, so the caller gets no response object.
        /// UpdatePackageLinks below behaves the same way.
        /// </summary>
        public void UpdateMyPackageLinks(PackageLinkMessageList req)
        {
            PackageLinkAction.UpdateMyPackageLinks(req);
        }

        /// <summary>
        /// Only the Guid in Item reaches the action. The VoidResponse is created here after the
        /// delete call returns.
        /// </summary>
        public VoidResponse DeleteMyPackageLink(GenericItemRequest<System.Guid> req)
        {
            PackageLinkAction.DeleteMyPackageLinkById(req.Item);
            return new VoidResponse();
        }

        public PackageLinkMessage GetMyPackageLink(GenericItemRequest<System.Guid> req)
        {
            return PackageLinkAction.GetMyPackageLinkById(req.Item);
        }

        public bool HasUserPermissionsToSeeLink(GenericItemRequest<System.Guid> req)
        {
            return PackageLinkAction.HasUserPermissionsToSeeLinkById(req.Item);
        }

        /// <summary>
        /// Runs the same permission check as above, but keyed by a URL string that goes to the
        /// ByUrl action method.
        /// </summary>
        public bool HasUserPermissionsToSeeUrl(GenericItemRequest<string> req)
        {
            return PackageLinkAction.HasUserPermissionsToSeeLinkByUrl(req.Item);
        }

        public PackageLinkMessage UpdatePackageLink(PackageLinkMessage req)
        {
            return PackageLinkAction.UpdatePackageLink(req);
        }

        public PackageLinkMessage MovePackageLink(PackageLinkMoveRequest req)
        {
            return PackageLinkAction.MovePackageLink(req);
        }

        public VoidResponse UpdatePackageLinkParent(PackageLinkMessage req)
        {
            return PackageLinkAction.UpdatePackageLinkParent(req);
        }

        /// <summary>
        /// Passes the item id and then the package id. The VoidResponse is created here, so an
        /// exception from the action means no response.
        /// </summary>
        public VoidResponse DeletePackageLink(PackageItemRequest req)
        {
            PackageLinkAction.DeletePackageLinkById(req.ItemId, req.PackageId);
            return new VoidResponse();
        }

        public List<PackageLinkMessage> GetPackageLinks(SimplePackageRequestResponse req)
        {
           return PackageLinkAction.GetPackageLinksByPackageId(req.PackageId);
        }

        public List<PackageLinkMessage> GetPackageLinksWithRestrictions(SimplePackageRequestResponse req)
        {
            return PackageLinkAction.GetPackageLinksWithRestrictionsByPackageId(req.PackageId);
        }

        public void UpdatePackageLinks(PackageLinkMessageList req)
        {
            PackageLinkAction.UpdatePackageLinks(req);
        }

        /// <summary>
        /// Like the two list reads above, only PackageId reaches the action. Each of the three
        /// calls a different action method.
        /// </summary>
        public List<PackageLinkMessage> GetPackageLinksRestrictedByPermissions(SimplePackageRequestResponse req)
        {
            return PackageLinkAction.GetPackageLinksRestrictedByPermissionsByPackageId(req.PackageId);
        }

        public PackageLinkMessage GetPackageLink(PackageItemRequest req)
        {
            return PackageLinkAction.GetPackageLinkById(req.ItemId, req.PackageId);
        }

        public VoidResponse ImportTemplateLink(PackageLinkMessage req)
        {
            return PackageLinkAction.ImportTemplateLink(req);
        }
    }
}
