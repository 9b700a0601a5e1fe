/*
 * Builds a JavaScript snippet that assigns localized labels to window.ResourcesManager.Resources,
 * keyed by resource name, enum name or fixed type name, and serves it with long-lived public
 * caching. The controller also returns the logo and tenant mini-logo images, decoded from base64
 * public system parameters fetched through SecurityActions, and a cookie-policy view. GetMiniLogo,
 * GetLogo and CookiePolicy allow anonymous access.
 */
using Newtonsoft.Json;
using Fennorix.Common;
using Fennorix.DataSource.Design;
using Fennorix.Domain.Design;
using Fennorix.Mvc.Actions;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.SessionManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    /// <summary>
    /// A read-only session means ASP.NET does not take the exclusive session lock, so concurrent
    /// requests from one session are not serialized behind each other.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class LayoutController : Fennorix.Mvc.BPMController
    {
        [HttpGet]
        public ActionResult Resources()
        {
            // The builder collects one line per entry, and each CommonsHelper call gets it by ref
            // so that it appends its resource manager's entries into the same text.
            var index = new Qframework.Common.IndentedStringBuilder();
            index.AppendLine("window.ResourcesManager.Resources = {");
            CommonsHelper.AppendResourceManagerResources(Site.Properties.Resources.ResourceManager, ref index);
            CommonsHelper.AppendResourceManagerResources(BPM.Mvc.Properties.Resources.ResourceManager, ref index);
            CommonsHelper.AppendResourceManagerResources(Qframework.Web.Mvc.Properties.Resources.ResourceManager, ref index);
            CommonsHelper.AppendResourceManagerResources(Shared.Mvc.Site.Properties.Resources.ResourceManager, ref index);

            // Union drops names shared between these enums, so this loop emits each such name
            // once, with its label looked up by name in the Fennorix.Common resources.
            foreach (var item in Enum.GetNames(typeof(EventType)).Union(
                         Enum.GetNames(typeof(HandlerType)))
                                                               .Union(Enum.GetNames(typeof(FlowInformationTag)))
                                                               .Union(Enum.GetNames(typeof(TimeUnit)))
                                                               .Union(Enum.GetNames(typeof(TemplateItemType)))
                                                               .Union(Enum.GetNames(typeof(TemplateRoleMemberRestrictionRule))))
            {
                // JavaScriptStringEncode escapes quotes and backslashes so a label cannot end the
                // single-quoted literal early, and a missing resource (null) becomes an empty
                // string. Keys are enum names and are not encoded.
                index.AppendLine("'" + item + "': '" + HttpUtility.JavaScriptStringEncode(Fennorix.Common.Properties.Resources.ResourceManager.GetString(item)) + "',");
            }

            // ControlType values are keyed by their ToString name, and their labels come from
            // DataDomainBase rather than a resource file.
            foreach (ControlType item in Enum.GetValues(typeof(ControlType)))
            {
                index.AppendLine("'" + item.ToString() + "': '" + HttpUtility.JavaScriptStringEncode(DataDomainBase.GetDesignControlFriendlyName(item)) + "',");
            }

            foreach (var item in Enum.GetNames(typeof(DomainDataType)))
            {
                index.AppendLine("'" + item + "': '" + HttpUtility.JavaScriptStringEncode(Qframework.Common.Properties.Resources.ResourceManager.GetString(item)) + "',");
            }

            // Data source labels come from DataSourceFactory's friendly-name lookup, keyed by enum
            // name.
            foreach (DataSourceType item in Enum.GetValues(typeof(DataSourceType)))
            {
                index.AppendLine("'" + item.ToString() + "': '" + HttpUtility.JavaScriptStringEncode(DataSourceFactory.GetDataSourceFriendlyName(item)) + "',");
            }

            // The concatenation yields a line such as 'True': 'label', so each fixed key is quoted
            // even though the quote characters sit in separate string pieces.
            index.AppendLine("'" + "True'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(global::Qframework.Common.Properties.Resources.True) + "',");
            index.AppendLine("'" + "False'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(global::Qframework.Common.Properties.Resources.False) + "',");
            index.AppendLine("'" + "String'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(global::Qframework.Common.Properties.Resources.String) + "',");
            index.AppendLine("'" + "Decimal'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(global::Qframework.Common.Properties.Resources.Decimal) + "',");
            index.AppendLine("'" + "Boolean'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(global::Qframework.Common.Properties.Resources.Boolean) + "',");
            index.AppendLine("'" + "DateTime'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(global::Qframework.Common.Properties.Resources.DateTime) + "',");
            index.AppendLine("'" + "Guid'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(global::Qframework.Common.Properties.Resources.Guid) + "',");
            index.AppendLine("'" + "Number'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(global::Qframework.Common.Properties.Resources.Number) + "',");
            index.AppendLine("'" + "Time'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(global::Qframework.Common.Properties.Resources.Time) + "',");
            index.AppendLine("'" + "Default'" + ": " + "'" + HttpUtility.JavaScriptStringEncode(Qframework.Web.Mvc.Properties.Resources.DefaultGroupName) + "',");

            // A max-age of 3600000 seconds is about 41.7 days (3600000 / 86400), and "public" lets
            // shared caches also store it, so changed labels may not reach clients until the
            // cached copy expires.
            Response.AddHeader("Cache-Control", "max-age=3600000, public");

            return JavaScript(index.ToString());
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<FileContentResult> GetMiniLogo(Guid? tenantId = null)
        {
            // A null tenantId is passed through as is. The parameter JSON must hold "Value"
            // (base64 image bytes) and "ContentType" keys; a missing key throws
            // KeyNotFoundException, and bad base64 throws FormatException.
            string parameterJson = await new SecurityActions((SessionManagerBase)this.SessionManager).GetPublicSystemParameter(global::Fennorix.BusinessLayer.Messages.BusinessLayerMessages.MiniLogoParameterName, tenantId);
            Dictionary<string, string> systemParam = JsonConvert.DeserializeObject<Dictionary<string, string>>(parameterJson);

            return this.File(Convert.FromBase64String(systemParam["Value"]), systemParam["ContentType"]);
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<FileContentResult> GetLogo()
        {
            // The same lookup as GetMiniLogo, but always with a null tenant, so the parameter is
            // never read for a specific tenant.
            string parameterJson = await new SecurityActions((SessionManagerBase)this.SessionManager).GetPublicSystemParameter(global::Fennorix.BusinessLayer.Messages.BusinessLayerMessages.LogoParameterName, null);
            Dictionary<string, string> systemParam = JsonConvert.DeserializeObject<Dictionary<string, string>>(parameterJson);

            return this.File(Convert.FromBase64String(systemParam["Value"]), systemParam["ContentType"]);
        }



        [HttpGet]
        [AllowAnonymous]
        public ActionResult CookiePolicy()
        {
            return View();
        }
    }
}
