using System;
using System.Collections.Generic;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's template panels: whether the user holds a package checked out, a
    /// template's or a package's working copy (the package's with its bots and integrations), the
    /// search of the package tree and the calendars a template's stages may follow.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public bool IsPackageCheckedOutByUser(Guid packageId)
        {
            return PackageAction.IsPackageCheckedOutByUser(packageId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public PackageRequestResponse GetTemplateTemp(Guid templateId)
        {
            return PackageAction.GetPackageTemp(new SimplePackageRequestResponse(templateId));
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public PackageRequestResponse GetPackageTempModel(Guid packageId)
        {
            var package = new SimplePackageRequestResponse(packageId);
            var workingCopy = PackageAction.GetPackageTemp(package);
            workingCopy.Bots = new BotAction(ActionId).GetBots(package);
            workingCopy.Integrations = new TemplateIntegrationAction(ActionId).GetTemplateIntegrations(package);
            return workingCopy;
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public List<SearchPackageItemResponse> SearchPackageItem(SearchPackageItemByItemTypesRequest req)
        {
            return PackageAction.SearchPackageItemByItemTypes(req);
        }
    }
}
