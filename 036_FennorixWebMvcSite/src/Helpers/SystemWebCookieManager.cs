using System.Web;

namespace Fennorix.Web.Mvc.Site.Helpers
{
    /// <summary>
    /// The names of the site's own cookies.
    /// </summary>
    public static class SystemWebCookieManager
    {
        /// <summary>
        /// A cookie's name within this application: the name, after the application's virtual path
        /// when the site does not run at the root.
        /// </summary>
        public static string GetCookieName(string name)
        {
            string path = HttpRuntime.AppDomainAppVirtualPath?.Trim('/');
            return string.IsNullOrEmpty(path) ? name : path + "." + name;
        }
    }
}
