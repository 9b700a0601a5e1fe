namespace Fennorix.Web.Mvc.Site
{
    /// <summary>
    /// The flow controllers' action names, which are also their default views.
    /// </summary>
    public static class ActionNames
    {
        public const string Start = "Start";
        public const string Display = "Display";
        public const string Edit = "Edit";
        public const string DisplayTask = "DisplayTask";
        public const string GuestErrorResult = "GuestErrorResult";
    }
}
