/*
 * Exposes the shared flow controller actions inside the CustomForms area by subclassing the site's
 * FlowBaseController without adding or overriding any members.
 */
using System.Web;
using System.Web.Mvc;
using Fennorix.BusinessLayer.Models;
using Fennorix.Mvc.Configuration;
using Fennorix.Web.Mvc.Controllers;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Areas.CustomForms.ViewModels;
using Fennorix.Web.Mvc.Site.Controllers;
using Fennorix.Web.Mvc.Site.ViewModels;

namespace Fennorix.Web.Mvc.Site.Areas.CustomForms.Controllers
{
    public class FlowController : Fennorix.Web.Mvc.Site.Controllers.FlowBaseController
    {
    }
}
