/*
 * Reads the OAuthBaseUrl appSettings entry from web configuration, giving null when the key is
 * absent.
 */
using System.Web.Configuration;

namespace Qframework.Web.Mvc.Helpers
{
    public class WebConfigurationHelper
    {
        public static string GetOAuthAuthenticationDomain()
        {
            return WebConfigurationManager.AppSettings["OAuthBaseUrl"];
        }
    }
}
