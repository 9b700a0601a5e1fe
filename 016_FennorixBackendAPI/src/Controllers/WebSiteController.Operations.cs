using System;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public bool IsOperationAllowed(PackageOperation operation, Guid? packageId)
        {
            return new SecurityAction(ActionId).GetMyPackageSecurityDescriptorModel(packageId.GetValueOrDefault(), true).Contains(operation);
        }
    }
}
