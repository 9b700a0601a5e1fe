using Fennorix.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.ExpressionTree;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A page of a view's rows as the editor or the grid posts it: the view being edited, if any,
    /// and the grid's own filters.
    /// </summary>
    public class ListRequestViewModel : ListSimpleRequest
    {
        public ViewModel ExpressionModel { get; set; }
        public FilterExpressionModel FilterConditions { get; set; }
    }
}
