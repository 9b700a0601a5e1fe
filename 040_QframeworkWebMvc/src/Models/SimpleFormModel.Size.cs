namespace Qframework.Web.Mvc.Models
{
    public partial class SimpleFormModel
    {
        /// <summary>
        /// The panel's width when it opens.
        /// </summary>
        public int DefaultSize { get; set; }
    }
}
