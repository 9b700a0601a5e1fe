namespace Qframework.Web.Mvc.Models.ExpressionTree
{
    /// <summary>
    /// A node of a filter tree: a group of conditions (FilterExpressionModel) or one condition
    /// (FilterConditionModel).
    /// </summary>
    public abstract class FilterNodeModel
    {
    }
}
