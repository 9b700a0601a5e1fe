namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The rows a paged table shows at once.
    /// </summary>
    public partial class TablePropertyModel
    {
        public int PageSize { get; set; }
    }
}
