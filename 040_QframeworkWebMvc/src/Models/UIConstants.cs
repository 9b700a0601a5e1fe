namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// The names the sites' tables and their scripts share: row states, row actions, widths,
    /// alignments and icons.
    /// </summary>
    public static class UIConstants
    {
        public static class ItemStatus
        {
            public const string On = "On";
            public const string Off = "Off";
        }

        public static class ListItemActions
        {
            public const string View = "View";
            public const string Edit = "Edit";
            public const string ViewHistory = "ViewHistory";
        }

        public static class ColumnWidths
        {
            public const string Medium = "20%";
        }

        public static class TextAlign
        {
            public const string Left = "left";
        }

        public static class FontAwesomeClasses
        {
            public const string SAM = "fa fa-cogs";
        }
    }
}
