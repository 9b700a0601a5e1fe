namespace Fennorix.Web.Mvc.Site.App_Start
{
    using System.Web.Mvc;

    /// <summary>
    /// Overrides the base OnException without calling it, so the base HandleErrorAttribute handling
    /// does not run for exceptions reaching this filter.
    /// </summary>
    public sealed class HandleAndLogErrorAttribute : HandleErrorAttribute
    {
        /// <summary>
        /// On Exception
        /// </summary>
        /// <param name="filterContext">The exception context</param>
        public override void OnException(ExceptionContext filterContext)
        {
        }
    }
}
