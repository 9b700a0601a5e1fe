using System;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's template versions: a new version made, a version's working copy read,
    /// a template or version checked in and a package's properties updated.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Create)]
        public PackageRequestResponse CreateNewTemplateVersion(NewTemplateVersionRequest req)
        {
            // A new template version is created as a new package.
            return PackageAction.CreateNewPackage(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public PackageRequestResponse GetTemplateVersionTemp(Guid templateId, Guid versionId)
        {
            // Only versionId selects the working copy. It is also one of the names
            // PackageValidation looks up, so the View check applies to that version.
            return PackageAction.GetPackageTemp(new SimplePackageRequestResponse(versionId));
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public SimplePackageRequestResponse CheckInTemplateVersion(PackageRequestResponse req)
        {
            // This and CheckInTemplate share one path and one Update check.
            return PackageAction.CheckInPackage(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public SimplePackageRequestResponse CheckInTemplate(PackageRequestResponse req)
        {
            return PackageAction.CheckInPackage(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Update)]
        public SimplePackageRequestResponse UpdatePackage(SimplePackageRequestResponse req)
        {
            // The package is named by the request itself, so its id is what the filter checks
            // Update against.
            return PackageAction.UpdatePackage(req);
        }
    }
}
