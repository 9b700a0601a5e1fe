/*
 * Serves error pages to anonymous callers, and Index, Status401 and ServerError pick the response
 * format from the request's Accept types. Requests accepting application/json get a serialized
 * error body from ControllersHelper.SerializeErrorJson. Other requests get a Razor view.
 * Status404, Status403 and Status400 always return their view without checking Accept.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    [AllowAnonymous]
    public class ErrorManagerController : Controller
    {
        // GET: ErrorManager
        public ActionResult Index()
        {
            // JSON clients get an error body with an empty message, and every other client gets
            // the Index view.
            if (this.Request.AcceptTypes.Contains("application/json"))
            {
                return this.Content(ControllersHelper.SerializeErrorJson(this, string.Empty, null), "application/json");
            }
            else
            {
                return this.View("Index");
            }
        }
        public ActionResult Status404()
        {
            return this.View();
        }
        public ActionResult Status403()
        {
            return this.View();
        }
        public ActionResult Status400()
        {
            return this.View();
        }
        public ActionResult Status401(string permissions)
        {
            // The permissions text is formatted into the localized not-authorized message, which
            // feeds both the JSON body and ViewBag.permissions for the view.
            string message = string.Format(Qframework.Web.Mvc.Properties.Resources.NotAuthorizedToPerformThisAction, permissions);
            if (this.Request.AcceptTypes.Contains("application/json"))
            {
                return this.Content(ControllersHelper.SerializeErrorJson(this, message, null), "application/json");
            }
            else
            {
                this.ViewBag.permissions = message;
                this.Response.StatusCode = 400;
                return this.View();
            }
        }
        public ActionResult ServerError(Exception exception)
        {
            if (this.Request.AcceptTypes.Contains("application/json"))
            {
                return this.Content(ControllersHelper.SerializeErrorJson(this, Qframework.Web.Mvc.Properties.Resources.AnErrorOcurred, null), "application/json");
            }
            else
            {
                // Only the view branch sets status 500 and passes the exception as the Index
                // view's model; the JSON branch sends a generic localized message instead of
                // exception details.
                this.Response.StatusCode = 500;
                return this.View("Index", exception);
            }
        }
    }
}
