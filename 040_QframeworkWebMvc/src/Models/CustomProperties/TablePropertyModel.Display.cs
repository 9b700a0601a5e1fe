namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// Whether the table shows its header, and whether it pages on the client.
    /// </summary>
    public partial class TablePropertyModel
    {
        public bool ShowHeader { get; set; } = true;

        public bool ClientPagination { get; set; }
    }
}
