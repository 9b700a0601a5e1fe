namespace Fennorix.SAM.Mvc.Site.ViewModels.Secondaries
{
    /// <summary>
    /// The client modules of the site's secondary (list) panels.
    /// </summary>
    public static class SecondaryNames
    {
        public const string NotificationSenders = "modNotificationSenders";
    }
}
