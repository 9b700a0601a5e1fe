/*
 * Exposes the inherited status endpoints unchanged; the constructor only calls the base.
 */
using Qframework.Web.Mvc.Controllers;
using System.Web.Mvc;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class StatusController : StatusControllerBase
    {
        public StatusController()
            : base()
        {
        }
    }
}
