/*
 * Registers three filters that MVC applies to every controller action: an authorization attribute,
 * an error-handling attribute and an input-validation setting.
 */
namespace Fennorix.Web.Mvc.Site.App_Start
{
    using Fennorix.Web.Mvc.Site.Handlers;
    using System.Web.Mvc;

    /// <summary>
    /// Default filter configurations
    /// </summary>
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new AvoidRedirectAuthorizeAttribute());
            filters.Add(new HandleAndLogErrorAttribute());
            filters.Add(new ValidateInputAttribute(false));
        }
    }
}
