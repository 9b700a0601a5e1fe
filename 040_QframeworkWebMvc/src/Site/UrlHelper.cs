namespace Qframework.Web.Mvc.Site
{
    /// <summary>
    /// The site actions the panels' pickers load their items from.
    /// </summary>
    public static class UrlHelper
    {
        public static class UserSelectionByPackage
        {
            public const string Action = "QControls/GetUsersByPackage";
        }
    }
}
