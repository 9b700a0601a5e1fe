namespace Qframework.Web.Mvc.Helpers
{
    /// <summary>
    /// The Backend API operations the sites' actions call by name.
    /// </summary>
    public static class UrlHelper
    {
        public const string _notificationSendersEnabledSMTPTenantUrlMask = "GetEnabledSMTPTenantNotificationsSendersConfigurations";
    }
}
