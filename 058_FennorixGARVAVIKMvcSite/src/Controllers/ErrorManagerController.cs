/*
 * Renders error responses as JSON or as an HTML view, depending on whether the request's Accept
 * types include the JSON mime type. Anonymous access lets these pages display even when the
 * failure was about authentication.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Qframework.Web.Mvc;

namespace Fennorix.GARVAVIK.Mvc.Site.Controllers {
    [AllowAnonymous]
    public class ErrorManagerController : Controller {
        public ActionResult Index() {
            // A null AcceptTypes counts as a non-JSON request and falls back to the Index view.
            return Request.AcceptTypes != null && Request.AcceptTypes.Contains(ControllersHelper.MimeTypes.TextJson) ? (ActionResult)Content(ControllersHelper.SerializeErrorJson(this, string.Empty, null), ControllersHelper.MimeTypes.TextJson) : View("Index");
        }

        public ActionResult Status404() {
            return View();
        }

        public ActionResult Status403() {
            return View();
        }

        public ActionResult Status400() {
            return View();
        }

        /// <summary>
        /// The permissions text is formatted into the not-authorized message. Only the HTML branch
        /// sets status 401; the JSON branch sets no status code here.
        /// </summary>
        public ActionResult Status401(string permissions) {
            string customMessage = string.Format(Qframework.Web.Mvc.Properties.Resources.NotAuthorizedToPerformThisAction, permissions);
            if (Request.AcceptTypes != null && Request.AcceptTypes.Contains(ControllersHelper.MimeTypes.TextJson)) {
                return Content(ControllersHelper.SerializeErrorJson(this, customMessage, null), ControllersHelper.MimeTypes.TextJson);
            }
            ViewBag.CustomMessage = customMessage;
            Response.StatusCode = 401;
            return View();
        }

        /// <summary>
        /// JSON callers get only a generic error message with no exception details. HTML callers
        /// get status 500 and the Index view, with the exception as its model.
        /// </summary>
        public ActionResult ServerError(Exception exception) {
            if (Request.AcceptTypes != null && Request.AcceptTypes.Contains(ControllersHelper.MimeTypes.TextJson)) {
                return Content(ControllersHelper.SerializeErrorJson(this, Qframework.Web.Mvc.Properties.Resources.AnErrorOcurred, null), ControllersHelper.MimeTypes.TextJson);
            }
            Response.StatusCode = 500;
            return View("Index", exception);
        }
    }
}
