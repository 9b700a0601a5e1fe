using System.Collections.Generic;
using Qframework.Common;

namespace Qframework.Web.Mvc.Models.ExpressionTree
{
    /// <summary>
    /// One condition of a filter tree: a column, its operator and values, with the query builder's
    /// input and value type.
    /// </summary>
    public class FilterConditionModel : FilterNodeModel
    {
        public string IdField { get; set; }
        public string Input { get; set; }
        public string Type { get; set; }
        public ListFilterOperator Operator { get; set; }
        public List<string> Values { get; set; } = new List<string>();
    }
}
