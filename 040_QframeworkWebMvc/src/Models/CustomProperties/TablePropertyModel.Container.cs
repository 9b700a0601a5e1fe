namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The table's place in its row and whether its rows have a context menu.
    /// </summary>
    public partial class TablePropertyModel
    {
        public string ContainerCssClasses { get; set; }

        public bool WithContextMenu { get; set; }
    }
}
