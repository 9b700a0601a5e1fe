using System.Web.Mvc;

namespace Fennorix.Shared.Mvc.Site.Helpers
{
    /// <summary>
    /// A panel that a link opens as a page (not a child action) is shown in the site's layout, with
    /// the layout's links to each area; panels rendered inside another page stay partial.
    /// </summary>
    public class PageLayoutFilter : ActionFilterAttribute
    {
        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            var panel = filterContext.Result as PartialViewResult;
            if (panel != null && !filterContext.IsChildAction)
                filterContext.Result = new ViewResult { ViewName = panel.ViewName, MasterName = "_Layout", ViewData = panel.ViewData, TempData = panel.TempData, ViewEngineCollection = panel.ViewEngineCollection };
        }
    }
}
