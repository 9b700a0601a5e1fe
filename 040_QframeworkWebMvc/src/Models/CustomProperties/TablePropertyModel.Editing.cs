namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// How the table's editable rows save: whether a row's unique id must stay unique, and whether
    /// the tab key moves to the next editable cell.
    /// </summary>
    public partial class TablePropertyModel
    {
        public bool CheckUniqueIdOnEditableSave { get; set; }

        public bool TabGoesToNextEditable { get; set; }
    }
}
