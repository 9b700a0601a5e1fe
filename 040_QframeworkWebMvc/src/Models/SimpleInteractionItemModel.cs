namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A single-valued interaction item, the kind most form properties are built as.
    /// </summary>
    public class SimpleInteractionItemModel : InteractionItemModel
    {
    }
}
