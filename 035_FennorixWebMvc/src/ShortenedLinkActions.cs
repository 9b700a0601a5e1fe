/*
 * Turns a short-link code into its redirect target through an anonymous, tenant-less GET on the
 * connector. The code is sent as a property named "code".
 */
using System.Threading.Tasks;

namespace Fennorix.Web.Mvc
{
    public class ShortenedLinkActions : FennorixActions
    {
        public ShortenedLinkActions(SessionManagement.FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        public async Task<string> GetRedirectLink(string code)
        {
            var redirectLink = await SessionManager.Connector.AnonymousGetWithoutTenantAsync<string>(
                    "ShortenedLink/GetRedirectLink",
                    new { code });

            return redirectLink;
        }
    }
}
