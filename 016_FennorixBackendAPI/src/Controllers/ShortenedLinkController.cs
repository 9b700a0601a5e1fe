using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The target of a shortened link (030's LinkShortener), read by anyone who holds the link,
    /// without a session or a tenant (the portal's ShortenedLink/RedirectToLink).
    /// </summary>
    public class ShortenedLinkController : BaseController
    {
        [HttpGet]
        [Session(GuestUserPolicy.AllowGuestUser)]
        public string GetRedirectLink(string code)
        {
            return new LinkCodeMappingAction().GetOriginalLink(code);
        }
    }
}
