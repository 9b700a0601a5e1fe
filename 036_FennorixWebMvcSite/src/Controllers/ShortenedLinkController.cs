/*
 * Redirects a short link code to its stored target address, or shows a guest error page when that
 * fails. It follows the same pattern as FennorixController without inheriting it: the session
 * manager is fetched in the constructor and the action object is built on first use.
 */
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.Web.Mvc.Site.ViewModels;
using Fennorix.Web.Mvc.Site.Properties;
using Qframework.Web.Mvc.SessionManagement;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class ShortenedLinkController : Controller
    {
        private ShortenedLinkActions _shortenedLinkActions;

        protected ShortenedLinkActions ShortenedLinkActions =>
            _shortenedLinkActions ?? (_shortenedLinkActions = new ShortenedLinkActions(SessionManager));

        protected FennorixSessionManager SessionManager { get; set; }

        public ShortenedLinkController()
        {
            SessionManager = SessionManagerHelper.GetSessionManager<FennorixSessionManager>();
        }

        [AllowAnonymous]
        public async Task<ActionResult> RedirectToLink(string code)
        {
            try
            {
                // Controller.Redirect rejects a null or empty address, so an unresolved code also
                // ends in the catch below.
                var link = await ShortenedLinkActions.GetRedirectLink(code);
                return Redirect(link);
            }
            catch
            {
                // Every failure, whatever its cause, becomes the same generic message.
                return View("GuestError", new JsonResultViewModel { Message = Resources.AnErrorOcurred });
            }
        }
    }
}
