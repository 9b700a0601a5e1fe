using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// HandleAndLogErrorAttribute class
    /// </summary>
    public sealed class HandleAndLogErrorAttribute : HandleErrorAttribute
    {
        /// <summary>
        /// Overridden Exception handlemethod
        /// </summary>
        /// <param name="filterContext">ExceptionContext filterContext</param>
        public override void OnException(ExceptionContext filterContext)
        {
        }
    }
}
