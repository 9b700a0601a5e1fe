using System.Collections.Generic;

namespace Qframework.Web.Mvc.Models.ExpressionTree
{
    /// <summary>
    /// A group of a filter tree: its conditions and groups, joined by its operator.
    /// </summary>
    public class FilterExpressionModel : FilterNodeModel
    {
        public FilterOperator Operator { get; set; }
        public List<FilterNodeModel> Conditions { get; set; } = new List<FilterNodeModel>();

        /// <summary>
        /// Both expressions: a row must match this one and the other.
        /// </summary>
        public FilterExpressionModel CombineFilterExpression(FilterExpressionModel other)
        {
            return new FilterExpressionModel { Operator = FilterOperator.AND, Conditions = new List<FilterNodeModel> { this, other } };
        }
    }
}
