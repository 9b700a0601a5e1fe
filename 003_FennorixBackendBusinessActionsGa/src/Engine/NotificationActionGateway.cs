using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Engine
{
    /// <summary>
    /// Notification action gateway
    /// </summary>
    public partial class NotificationActionGateway : BaseGateway
    {
        /// <summary>
        /// Class that contains methods to queue notification send
        /// </summary>
        private NotificationAction NotificationAction
        {
            // A new NotificationAction is created on each access with the current ActionId.
            get { return new NotificationAction(ActionId); }
        }

        /// <summary>
        /// Adds Notification Message to the engine queue. 
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse QueueNotificationSend(NotificationMessageRequest req)
        {
            // Only queues the notification. Compare with the next method, which also persists it.
            return NotificationAction.QueueNotificationSend(req);
        }

        /// <summary>
        /// Persists the Notification Message and notifies the engine to process it.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse PersistAndNotifyEngineAboutNotificationToProcess(NotificationMessageRequest req)
        {
            // Persists the notification first, then notifies the engine, all within the action.
            return NotificationAction.PersistAndNotifyEngineAboutNotificationToProcess(req);
        }

        /// <summary>
        /// Gets all Notifiers.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<NotifierMessage> GetNotifiers(VoidRequest req)
        {
            // The request carries no data and returns every notifier.
            return NotificationAction.GetNotifiers(req);
        }
    }
}
