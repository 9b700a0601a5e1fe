namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The views the site's controllers name.
    /// </summary>
    public static class Constants
    {
        public static class Views
        {
            public const string CalendarBody = "~/Views/Calendar/_CalendarBody.cshtml";
        }
    }
}
