namespace Qframework.Web.Mvc.Models.ExpressionTree
{
    /// <summary>
    /// The search conditions a page's filter builder posts, as its JSON.
    /// </summary>
    public class FilterExpressionModel
    {
        public string Expression { get; set; }
    }
}
