using System;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    public partial class PackageActions
    {
        /// <summary>
        /// A package's basic information, read with the session given (the public services' own).
        /// </summary>
        public static PackageRequestResponse GetPackageBasicInfo(Guid packageId, FennorixSessionManager sessionManager)
        {
            return sessionManager.Connector.Get<PackageRequestResponse>("GetPackageBasicInfo", new { packageId });
        }
    }
}
