namespace Fennorix.SAM.Mvc.ViewModels.Panels
{
    /// <summary>
    /// The site actions the list tables' asynchronous actions post to.
    /// </summary>
    public static class WebApiConstants
    {
        public const string NotificationSenders = "NotificationSenders/DeleteNotificationSenders";
    }
}
