using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// FilterConfig class.
    /// </summary>
    public class FilterConfig
    {
        /// <summary>
        /// Registers the global filters.
        /// </summary>
        /// <param name="filters">The filters.</param>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            // Every action first requires the session check in BPMAvoidRedirectAuthorizeAttribute,
            // before any per-action authorization.
            filters.Add(new Handlers.BPMAvoidRedirectAuthorizeAttribute());
            filters.Add(new HandleAndLogErrorAttribute());
            // Request validation is off globally, so posted markup and JSON reach actions without
            // the ASP.NET dangerous-input check.
            filters.Add(new ValidateInputAttribute(false));
        }
    }
}
