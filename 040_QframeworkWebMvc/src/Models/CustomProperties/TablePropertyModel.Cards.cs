namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// Whether the table shows its rows as cards, one field a line.
    /// </summary>
    public partial class TablePropertyModel
    {
        public bool CardView { get; set; }
    }
}
