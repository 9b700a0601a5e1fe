namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The alignments of a table column's text.
    /// </summary>
    public static class TableTextAlignment
    {
        public const string Center = "center";
    }
}
