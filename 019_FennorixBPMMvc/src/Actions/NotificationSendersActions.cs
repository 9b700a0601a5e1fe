/*
 * Fetches the tenant's enabled SMTP notification sender configurations through the session's
 * connector, using a URL mask imported statically from UrlHelper and reading the response as a
 * list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Configuration;
using static Qframework.Web.Mvc.Helpers.UrlHelper;

namespace Fennorix.BPM.Mvc.Actions
{
    public class NotificationSendersActions : BPMActions
    {
        public async Task<List<NotificationSenderModel>> GetEnabledSMTPTenantNotificationsSendersConfigurations()
        {
            return await SessionManager.Connector.GetAsync<List<NotificationSenderModel>>(_notificationSendersEnabledSMTPTenantUrlMask);
        }
    }
}
