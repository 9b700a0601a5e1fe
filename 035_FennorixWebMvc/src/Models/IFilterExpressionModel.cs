using Qframework.Web.Mvc.Models.ExpressionTree;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The interface required for having a page which supports dynamic search criteria
    /// </summary>
    public interface IFilterExpressionModel
    {
        /// <summary>
        /// The filter conditions
        /// </summary>
        FilterExpressionModel FilterConditions { get; set; }
    }
}
