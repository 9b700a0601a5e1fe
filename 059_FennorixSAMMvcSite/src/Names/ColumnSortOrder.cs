namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// A table's sort order.
    /// </summary>
    public static class ColumnSortOrder
    {
        public const string ASC = "asc";
    }
}
