namespace Fennorix.SAM.Mvc.ViewModels.Panels
{
    /// <summary>
    /// The field names, widths and action groups of the system admin site's list tables.
    /// </summary>
    public static class TableConstants
    {
        public const string RecordId = "RecordId";
        public const string Row_Status_Indicator = "RowStatusIndicator";
        public const string Name = "Name";
        public const string Type = "Type";
        public const string Active = "Active";
        public const string Desc = "desc";
        public const string TextSorter = "textSorter";
        public const string Width25 = "25%";
        public const string SelectionActions = "SelectionActions";
        public const string TopListActions = "TopListActions";
        public const string EnableAction = "EnableAction";
        public const string DisableAction = "DisableAction";
    }
}
