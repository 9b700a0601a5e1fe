using System;
using System.Web.Http;
using Fennorix.Web.Mvc;
using Fennorix.Web.ServicesAPI.Messages;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    /// <summary>
    /// Read-only lookup that returns basic package info reshaped by Transformer.
    /// </summary>
    public class WebPackageController : FennorixApiController
    {
        [HttpGet]
        public SimplePackageMessage GetPackage(Guid packageId)
        {
            // This PackageActions is the static Fennorix.Web.Mvc helper, so the session is passed
            // explicitly.
            return Transformer.TransformItem(PackageActions.GetPackageBasicInfo(packageId, SessionManager));
        }
    }
}
