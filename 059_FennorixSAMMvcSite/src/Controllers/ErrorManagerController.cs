using System;
using System.Linq;
using System.Web.Mvc;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Properties;

namespace Fennorix.SAM.Mvc.Site.Controllers
{
    /// <summary>
    /// The error manager controller used to redirect to error views.
    /// </summary>
    /// <seealso cref="System.Web.Mvc.Controller" />
    [AllowAnonymous]
    public class ErrorManagerController : Controller
    {
        /// <summary>
        /// Index view
        /// </summary>
        /// <returns>The index error view</returns>
        public ActionResult Index()
        {
            // Clients that list JSON in their Accept header get a serialized error body instead of
            // an HTML page.
            const string responseIsJson = "application/json";

            // AcceptTypes is null when the request sends no Accept header, so it is checked before
            // Contains. The match is exact, so a type with parameters such as a charset does not
            // count.
            if (Request.AcceptTypes != null && Request.AcceptTypes.Contains(responseIsJson))
            {
                // The JSON body carries an empty message here and keeps the status code already
                // set on the response.
                return Content(ControllersHelper.SerializeErrorJson(this, string.Empty), responseIsJson);
            }

            return View("Error");
        }

        /// <summary>
        /// The error 404 view
        /// </summary>
        /// <returns>The error 404 view</returns>
        public ActionResult Status404()
        {
            return View();
        }

        /// <summary>
        /// The error 403 view
        /// </summary>
        /// <returns>The error 403 view</returns>
        public ActionResult Status403()
        {
            return View();
        }

        /// <summary>
        /// The error 400 view
        /// </summary>
        /// <returns>The error 400 view</returns>
        public ActionResult Status400()
        {
            return View();
        }

        /// <summary>
        /// The error 401 view
        /// </summary>
        /// <returns>The error 401 view</returns>
        public ActionResult Status401(string permissions)
        {
            const string responseIsJson = "application/json";
            // The permissions value fills the resource format string and may be null, which
            // formats as empty text.
            var msg = String.Format(Resources.NotAuthorizedToPerformThisAction, permissions);

            if (Request.AcceptTypes != null && Request.AcceptTypes.Contains(responseIsJson))
                return Content(ControllersHelper.SerializeErrorJson(this, msg), responseIsJson);

            ViewBag.Message = msg;
            Response.StatusCode = 401;
            return View();
        }

        /// <summary>
        /// The Server Error view
        /// </summary>
        /// <returns>The server error view</returns>
        public ActionResult ServerError(Exception exception)
        {
            const string responseIsJson = "application/json";

            if (Request.AcceptTypes != null && Request.AcceptTypes.Contains(responseIsJson))
            {
                return Content(ControllersHelper.SerializeErrorJson(this, Resources.AnErrorOcurred), responseIsJson);
            }

            // The status code is set only for HTML; JSON callers get the existing status code.
            Response.StatusCode = 500;
            return View("Error", exception);
        }
    }
}
