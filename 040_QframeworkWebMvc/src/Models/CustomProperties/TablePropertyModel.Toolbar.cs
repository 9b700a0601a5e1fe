namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The table's toggle and refresh buttons, and the width below which it scrolls.
    /// </summary>
    public partial class TablePropertyModel
    {
        public bool ShowToggle { get; set; } = true;

        public bool ShowRefresh { get; set; } = true;

        public int MinWidth { get; set; }
    }
}
