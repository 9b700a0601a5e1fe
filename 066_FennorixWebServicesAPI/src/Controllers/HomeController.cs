/*
 * MVC home page that renders its default view with a status model that always reports
 * ServiceStatus.Ok.
 */
using System.Web.Mvc;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Common;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View(new ServiceStatusModel { ServiceStatus = ServiceStatus.Ok });
        }
    }
}
