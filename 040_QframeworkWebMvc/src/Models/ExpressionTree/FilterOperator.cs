namespace Qframework.Web.Mvc.Models.ExpressionTree
{
    /// <summary>
    /// How the conditions of a group join. The callers spell it both ways; And and Or are AND and OR.
    /// </summary>
    public enum FilterOperator { AND, OR, And = AND, Or = OR }
}
