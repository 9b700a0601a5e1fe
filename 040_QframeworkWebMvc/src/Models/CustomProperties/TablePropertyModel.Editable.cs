namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// How an editable table's rows are edited and ordered.
    /// </summary>
    public partial class TablePropertyModel
    {
        /// <summary>
        /// Saving the edited rows checks that their UniqueId field is unique.
        /// </summary>
        public bool CheckUniqueIdOnEditableSave { get; set; }

        /// <summary>
        /// The rows keep the order the user gives them (move up, move down) rather than a sort.
        /// </summary>
        public bool CustomOrderTable { get; set; }

        /// <summary>
        /// Tab moves to the next editable cell.
        /// </summary>
        public bool TabGoesToNextEditable { get; set; }
    }
}
