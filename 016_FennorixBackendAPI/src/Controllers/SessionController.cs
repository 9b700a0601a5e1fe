using System;
using System.Web.Http;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.Backend.API.Filters;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The session operations of the sites' session manager, over SessionAction.
    /// </summary>
    public class SessionController : BaseController
    {
        [HttpPost]
        public SessionResponse GetNewSession(SessionRequest req)
        {
            return new SessionAction(ActionId).GetNewSession(req);
        }

        [HttpGet]
        [Session]
        public SessionResponse GetSessionInfo(Guid sessionId)
        {
            return new SessionAction(ActionId).GetSessionInfo(sessionId);
        }

        [HttpPost]
        [Session]
        public void CloseSession(CloseSessionRequest req)
        {
            new SessionAction(ActionId).CloseSession(req);
        }
    }
}
