namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The client formatters of the site's table columns.
    /// </summary>
    public static class FormatterNames
    {
        public const string ViewTypeIcon = "viewTypeIconFormatter";
        public const string ColumnNameFormatter = "columnNameFormatter";
        public const string ColumnDescriptionFormatter = "columnDescriptionFormatter";
    }
}
