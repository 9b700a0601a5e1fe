namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The patterns the site's forms give their inputs.
    /// </summary>
    public static class RegularExpressions
    {
        public static class SAM
        {
            public const string Tenant = "[A-Za-z0-9][A-Za-z0-9_.-]*";
        }
    }
}
