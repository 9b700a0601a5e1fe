/*
 * Serves the site's error pages: the status actions render their own views, while Index and
 * ServerError first check whether the caller accepts JSON and, if so, return a serialized error
 * result instead of the ServerError view.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Web.Mvc;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    [AllowAnonymous]
    public class ErrorManagerController : Controller
    {

        public ActionResult Index()
        {
            // AcceptTypes is null when the request sends no Accept header, so it is tested first;
            // Contains needs an exact entry, so only a listed "application/json" selects the JSON
            // reply.
            if (Request.AcceptTypes != null && Request.AcceptTypes.Contains("application/json"))
                return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.Error }, DateParseHandling.DateTime).ToString(), "application/json");

            return View("ServerError");
        }

        public ActionResult Status404()
        {
            return View();
        }

        public ActionResult Status403()
        {
            return View();
        }

        public ActionResult Status400()
        {
            return View();
        }

        public ActionResult ServerError(Exception exception)
        {
            if (Request.AcceptTypes != null && Request.AcceptTypes.Contains("application/json"))
                return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.Error, Message = Properties.Resources.AnErrorOcurred }, DateParseHandling.DateTime).ToString(), "application/json");

            // Unlike Index, the JSON reply adds the localized error message, and the HTML path
            // hands the exception to the same view as its model.
            return View("ServerError", exception);
        }
    }
}
