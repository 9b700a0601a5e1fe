/*
 * Serves layout assets: a JavaScript script of localized strings from several resource managers,
 * and logo images. The logo actions read a public system parameter as a JSON object of strings.
 * They decode its base64 "Content" into bytes and return them with the stored "MimeType".
 */
using Fennorix.Mvc.Actions;
using Qframework.Common;
using Fennorix.Common;
using Fennorix.Mvc.Controllers;
using Qframework.Web.Mvc.SessionManagement;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace Fennorix.SAM.Mvc.Site.Controllers
{
    /// <summary>
    /// Read-only session state lets ASP.NET run requests from the same session concurrently, so
    /// these actions must not write to the session.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class LayoutController : SAMController
    {
        [HttpGet]
        public ActionResult Resources()
        {
            IndentedStringBuilder builder = new IndentedStringBuilder();
            builder.AppendLine("(function () {");

            // Dizionario di stringhe C#
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Fennorix.SAM.Mvc.Site.Properties.Resources.ResourceManager, ref builder);
            // Each call appends the strings of one resource manager to the same builder, in this
            // order, after the opening line.
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Qframework.Web.Mvc.Properties.Resources.ResourceManager, ref builder);
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Fennorix.BusinessLayer.Models.Properties.Resources.ResourceManager, ref builder);
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Qframework.Web.Shared.Resources.Properties.Resources.ResourceManager, ref builder);
            Qframework.Web.Mvc.CommonsHelper.AppendResourceManagerResources(Fennorix.Shared.Mvc.Site.Properties.Resources.ResourceManager, ref builder);
            // The boolean labels are escaped for JavaScript so that quotes in a translation cannot
            // end the single-quoted literal.
            builder.AppendLine("LoginController.ResourceStrings.True = '" + System.Web.HttpUtility.JavaScriptStringEncode(Qframework.Common.Properties.Resources.True) + "';");
            builder.AppendLine("LoginController.ResourceStrings.False = '" + System.Web.HttpUtility.JavaScriptStringEncode(Qframework.Common.Properties.Resources.False) + "';");

            // CORS: esempio di route in cui si permette di nuovo l'accesso alle risorse in CORS
            Response.AddHeader("Access-Control-Allow-Origin", "*");

            // The script text is returned with a JavaScript content type, to be loaded by a script
            // tag.
            return JavaScript(builder.ToString());
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<FileResult> GetMiniLogo(Guid? tenantId = null)
        {
            var securityActions = new SecurityActions(SessionManager);
            // The tenant id is passed through, and null when omitted; GetLogo always passes null.
            var data = await securityActions.GetPublicSystemParameter("MiniLogoFile", tenantId);
            // The parameter must be a flat JSON object; a missing "Content" or "MimeType" key
            // throws KeyNotFoundException on lookup.
            var customization = JsonConvert.DeserializeObject<Dictionary<string, string>>(data);

            // Content that is not valid base64 throws FormatException here.
            var dataStream = Convert.FromBase64String(customization["Content"]);

            var img = ((FileResult)File(dataStream, customization["MimeType"]));

            return img;
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<FileResult> GetLogo()
        {
            var securityActions = new SecurityActions(SessionManager);
            var data = await securityActions.GetPublicSystemParameter("LogoFile", null);
            var customization = JsonConvert.DeserializeObject<Dictionary<string, string>>(data);

            var dataStream = Convert.FromBase64String(customization["Content"]);

            var img = ((FileResult)File(dataStream, customization["MimeType"]));

            return img;
        }

        [AllowAnonymous]
        [HttpGet]
        public ActionResult CookiePolicy()
        {
            return View();
        }
    }
}
