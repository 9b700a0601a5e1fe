using System;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public bool IsOperationAllowed(PackageOperation operation, Guid? packageId)
        {
            return GetMyPackageSecurityDescriptor(packageId.GetValueOrDefault()).Contains(operation);
        }
    }
}
