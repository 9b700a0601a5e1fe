/*
 * Exposes a GET endpoint that passes a link URL to WebLinkActions, built on the current
 * SessionManager, and returns whether the current user is allowed to see that link.
 */
using Fennorix.Common;
using Fennorix.Web.ServicesAPI.Messages;
using System.Web.Http;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class WebLinkController : FennorixApiController
    {
        protected Services.Mvc.WebLinkActions WebLinkActions
        {
            get
            {
                return new Services.Mvc.WebLinkActions(SessionManager);
            }
        }

        [HttpGet]
        public bool HasUserPermissionsToSeeLink(string linkUrl)
        {
            return WebLinkActions.HasUserPermissionsToSeeLink(linkUrl);
        }
    }
}
