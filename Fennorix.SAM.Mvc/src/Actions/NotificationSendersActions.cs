using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's notification sender operations by name through the session manager's connector.
    /// </summary>
    public class NotificationSendersActions : WebActions
    {
        public NotificationSendersActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        public Task<List<NotificationSenderModel>> GetNotificationSenders() => SessionManager.Connector.GetAsync<List<NotificationSenderModel>>("GetNotificationSenders");

        /// <summary>
        /// This and the WithRestrictedInformation variant take the same id and return the same
        /// model; they differ only in the operation named.
        /// </summary>
        public Task<NotificationSenderModel> GetNotificationSender(Guid notificationSenderId) => SessionManager.Connector.GetAsync<NotificationSenderModel>("GetNotificationSender", new { notificationSenderId });

        public Task<NotificationSenderModel> GetNotificationSenderWithRestrictedInformation(Guid notificationSenderId) =>
            SessionManager.Connector.GetAsync<NotificationSenderModel>("GetNotificationSenderWithRestrictedInformation", new { notificationSenderId });

        public Task UpdateNotificationSender(NotificationSenderModel notificationSender) => SessionManager.Connector.PostAsync("UpdateNotificationSender", notificationSender);

        /// <summary>
        /// Enable and disable wrap the single id as Item; delete sends a list of ids as Item, so
        /// several go in one call.
        /// </summary>
        public Task EnableNotificationSender(Guid notificationSenderId) => SessionManager.Connector.PostAsync("EnableNotificationSender", new { Item = notificationSenderId });

        public Task DisableNotificationSender(Guid notificationSenderId) => SessionManager.Connector.PostAsync("DisableNotificationSender", new { Item = notificationSenderId });

        public Task DeleteNotificationSenders(List<Guid> notificationSenderIds) => SessionManager.Connector.PostAsync("DeleteNotificationSenders", new { Item = notificationSenderIds });

        /// <summary>
        /// CustomSenderConfigurationConverter converts this model type, choosing the class of
        /// Configuration by the sender type.
        /// </summary>
        public Task<CustomSenderConfigurationModel> GetCustomSenderConfiguration(Guid notificationSenderId) =>
            SessionManager.Connector.GetAsync<CustomSenderConfigurationModel>("GetCustomSenderConfiguration", new { notificationSenderId });

        public Task<CustomSenderConfigurationModel> GetCustomSenderConfigurationWithRestrictedInformation(Guid notificationSenderId) =>
            SessionManager.Connector.GetAsync<CustomSenderConfigurationModel>("GetCustomSenderConfigurationWithRestrictedInformation", new { notificationSenderId });

        /// <summary>
        /// The whole configuration model is posted as the body.
        /// </summary>
        public Task UpdateCustomSenderConfiguration(CustomSenderConfigurationModel senderConfiguration) => SessionManager.Connector.PostAsync("UpdateCustomSenderConfiguration", senderConfiguration);
    }
}
