namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The element whose size toggle resizes the table with it, and whether a click on a row selects it.
    /// </summary>
    public partial class TablePropertyModel
    {
        public string RelativeSizeToogleSelector { get; set; }

        public bool ClickToSelect { get; set; } = true;
    }
}
