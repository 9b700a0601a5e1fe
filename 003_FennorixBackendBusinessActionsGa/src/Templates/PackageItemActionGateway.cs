using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Export;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    /// <summary>
    /// The bots and worklets of a package, stored as the process designer's items editor saves them.
    /// </summary>
    public class PackageItemActionGateway : BaseGateway
    {
        PackageAction PackageAction { get { return new PackageAction(ActionId); } }

        public SimplePackageRequestResponse UpdatePackageItems(ImportPackageRequest req)
        {
            return PackageAction.UpdatePackageItems(req);
        }
    }
}
