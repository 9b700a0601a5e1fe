using System.Web.Mvc;

namespace Qframework.Web.Mvc.Controllers
{
    /// <summary>
    /// A site's status page: answers that the application is up, without a session.
    /// </summary>
    [AllowAnonymous]
    public abstract class StatusControllerBase : Controller
    {
        public virtual ActionResult Index()
        {
            return Content("OK", "text/plain");
        }
    }
}
