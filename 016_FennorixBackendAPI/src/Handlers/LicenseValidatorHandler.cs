using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using Fennorix.Common;

namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// Refuses a call that needs licence items the installation holds no licence for. The licence
    /// store takes only licences the back end verifies, and none can be verified here (LicenseActions),
    /// so no installation holds one: every call that names licence items is refused.
    /// </summary>
    public static class LicenseValidatorHandler
    {
        public static void OnActionExecuting(HttpActionContext actionContext, LicenseItem[] licenseItems)
        {
            if (licenseItems != null && licenseItems.Length > 0)
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.Forbidden, "No licence covers " + string.Join(", ", licenseItems) + ".");
        }
    }
}
