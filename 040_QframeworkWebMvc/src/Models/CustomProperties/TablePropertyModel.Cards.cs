namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// How the table shows and orders its rows: as cards, one field a line, and in the order the
    /// user gives them (move up and down) rather than by a column.
    /// </summary>
    public partial class TablePropertyModel
    {
        public bool CardView { get; set; }

        public bool CustomOrderTable { get; set; }
    }
}
