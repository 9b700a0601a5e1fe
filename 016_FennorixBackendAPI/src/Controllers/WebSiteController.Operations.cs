using System;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    public partial class WebSiteController
    {
        /// <summary>
        /// Whether the user may do the operation on the package; without one, on the root package.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public bool IsOperationAllowed(PackageOperation operation, Guid? packageId = null)
        {
            return GetMyPackageSecurityDescriptor(packageId ?? Fennorix.BusinessLayer.Messages.Templates.NewPackageRequest.RootPackageId).Contains(operation);
        }
    }
}
