/*
 * Base class for authenticated Web API controllers. The Authorize and SetSession attributes apply
 * to every subclass, and each instance fetches its session manager once, when it is constructed.
 */
using System.Web.Http;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Web.ServicesAPI.Controllers
{
  using Fennorix.Web.ServicesAPI.Authentication;
  using System.Web.Http;

  [Authorize, SetSession]
  public abstract class FennorixApiController : ApiController
  {
    protected FennorixSessionManager SessionManager { get; }

    protected FennorixApiController()
    {
      SessionManager = SessionManagerHelper.GetSessionManager<FennorixSessionManager>();
    }
  }

}
