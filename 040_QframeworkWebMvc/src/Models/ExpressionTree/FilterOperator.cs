namespace Qframework.Web.Mvc.Models.ExpressionTree
{
    /// <summary>
    /// How the conditions of a group join.
    /// </summary>
    public enum FilterOperator { AND, OR }
}
