namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The icon classes of the tenant panels' actions and header.
    /// </summary>
    public static class GeneralIcons
    {
        public const string Preview = "fa-search";
        public const string Add = "fa-plus";
        public const string Edit = "fa-edit";
        public const string Delete = "fa-trash";
        public const string Enable = "fa-toggle-on";
        public const string Disable = "fa-toggle-off";
        public const string Tenant = "fa-building";
    }
}
