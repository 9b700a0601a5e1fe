/*
 * Serves layout assets: a JavaScript file that publishes localized strings as window.Resources,
 * tenant logos decoded from public system parameters, and the cookie policy view. Both logo
 * actions read a JSON parameter, decode its base64 blobBytes and return the bytes with its
 * mimeType.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using Newtonsoft.Json;
using Qframework.Web.Mvc.SessionManagement;
using Fennorix.Mvc.Actions;
using System.Threading.Tasks;
using Qframework.Common;

namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
    /// <summary>
    /// Read-only session state lets these requests run without taking the exclusive session lock,
    /// so parallel layout requests are not serialized.
    /// </summary>
    [SessionState(SessionStateBehavior.ReadOnly)]
    public class LayoutController : GARVAVIKController
    {
                [HttpGet]
        public ActionResult Resources()
        {
            IndentedStringBuilder sb = new IndentedStringBuilder();
            sb.AppendLine("window.Resources = {");

            // Five resource managers write, in this order, into the object literal opened above.
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.ResourceManager, ref sb);
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Qframework.Web.Mvc.Properties.Resources.ResourceManager, ref sb);
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Fennorix.BusinessLayer.Models.Properties.Resources.ResourceManager, ref sb);
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Fennorix.Shared.Mvc.Site.Properties.Resources.ResourceManager, ref sb);
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Qframework.Web.Shared.Resources.Properties.Resources.ResourceManager, ref sb);

            sb.AppendLine("True:" + HttpUtility.JavaScriptStringEncode(Qframework.Common.Properties.Resources.True, true) + ',');
            // False is the last entry and has no trailing comma, so the next line closes the
            // literal.
            sb.AppendLine("False:" + HttpUtility.JavaScriptStringEncode(Qframework.Common.Properties.Resources.False, true));
            sb.AppendLine("};");

            Response.AddHeader(FennorixGlobals.ResourceManagerCacheHTTPHeader, "1");
            return JavaScript(sb.ToString());
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<FileContentResult> GetMiniLogo(Guid? tenantId = null)
        {
            SecurityActions securityActions = new SecurityActions(SessionManager);
            string logo = await securityActions.GetPublicSystemParameter("TenantLogoSmall", tenantId);
            // A missing blobBytes or mimeType key throws KeyNotFoundException, and bad base64
            // throws FormatException; neither is caught here.
            var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(logo);
            var bytes = Convert.FromBase64String(data["blobBytes"]);
            return File(bytes, data["mimeType"]);
        }

        [AllowAnonymous]
        [HttpGet]
        public ActionResult CookiePolicy()
        {
            return View();
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<FileContentResult> GetLogo()
        {
            // Unlike GetMiniLogo, this uses the controller's SecurityActions member and passes no
            // tenant id.
            var logo = await SecurityActions.GetPublicSystemParameter("TenantLogo", null);
            var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(logo);
            var bytes = Convert.FromBase64String(data["blobBytes"]);
            return File(bytes, data["mimeType"]);
        }
    }
}
