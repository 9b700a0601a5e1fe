namespace Qframework.Web.Shared.Resources
{
    /// <summary>
    /// The selection column of an editable table's rows (the system admin site's extended property item list).
    /// </summary>
    public static partial class ColumnNames
    {
        public const string StatusId = "state";
    }
}
