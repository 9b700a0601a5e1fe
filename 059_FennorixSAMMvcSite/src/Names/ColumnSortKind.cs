namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// A column's sorter.
    /// </summary>
    public static class ColumnSortKind
    {
        public const string Date = "date";
    }
}
