namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A single-valued interaction item, the kind most form properties are built as.
    /// </summary>
    public class SimpleInteractionItemModel : InteractionItemModel
    {
        /// <summary>
        /// The data domain of the item and the bounds of its numeric values.
        /// </summary>
        public System.Guid DomainId { get; set; }
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
    }
}
