namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The table's place in its row, whether its rows have a context menu and whether its columns filter with their own controls.
    /// </summary>
    public partial class TablePropertyModel
    {
        public string ContainerCssClasses { get; set; }

        public bool WithContextMenu { get; set; }

        public bool CustomFilter { get; set; }
    }
}
