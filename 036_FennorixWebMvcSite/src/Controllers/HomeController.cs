/*
 * Sets up the home controller on the generic authentication base class typed on FennorixSession.
 * It takes its home URL from HomePageInfo and gets its session manager from SessionManagerHelper
 * when each controller instance is constructed.
 */
using System.Web.Mvc;

using Fennorix.Mvc;
using Fennorix.Shared.Mvc.Site.Controllers;
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.Web.Mvc.Site.Configuration;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class HomeController : FennorixAuthenticationBaseController<FennorixSession>
    {
        protected override string HomeUrl => HomePageInfo.GetDefaultPageUrl();

        #region Constructor

        public HomeController()
        {
            SessionManager = SessionManagerHelper.GetSessionManager<FennorixSessionManager>();
        }

        #endregion
    }
}
