namespace Fennorix.SAM.Mvc.Site.Views
{
    /// <summary>
    /// The views of the NotificationSenders controller.
    /// </summary>
    public static class NotificationSendersController
    {
        public static class Constants
        {
            /// <summary>
            /// Bare partial names, resolved by the view engine against the controller's view
            /// folders.
            /// </summary>
            public const string NotificationSendersListPanelPartialName = "_ListPanel";
            public const string NotificationSenderConfigurationPanelPartialName = "_NotificationSenderPanel";
        }
    }
}
