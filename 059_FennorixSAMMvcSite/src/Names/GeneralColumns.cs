namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The fields and group the site's tables share.
    /// </summary>
    public static class GeneralColumns
    {
        public const string General = "General";
        public const string Name = TenantColumns.Name;
    }
}
