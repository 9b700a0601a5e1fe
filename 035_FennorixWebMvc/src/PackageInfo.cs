using System;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The root package of every tenant's tree, and the user's operations on a package.
    /// </summary>
    public static class PackageInfo
    {
        public static Guid RootPackageId => NewPackageRequest.RootPackageId;

        public static Task<bool> IsOperationAllowedAsync(Guid packageId, PackageOperation operation)
        {
            return new PackageActions().IsOperationAllowedAsync(operation, packageId);
        }
    }
}
