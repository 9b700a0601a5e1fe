using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Engine.EngineNotificationDataAdapters
{
    /// <summary>
    /// Holds queued notifications and their status for the engine.
    /// </summary>
    public interface IEngineNotificationDataAdapter
    {
        /// <summary>
        /// Saves a notification so that GetPendingNotifications can later pick it up.
        /// </summary>
        void PersistNotification(SenderNotification notification, DataAccessContext context);

        /// <summary>
        /// It returns a bool value indicating if it's updating the status,
        /// when the method returns True it means this engine instance have start processing the given notification, so, method
        /// PerformSendingWork should be called right after
        /// </summary>
        /// <param name="notification">Notification to Update in DB</param>
        /// <param name="isSendingPushNotification">Indicates if its sending a Push Notification or not (Email Notification)</param>
        /// <param name="context">Data Context</param>
        bool TryUpdateNotificationStatusToSending(SenderNotification notification, bool isSendingPushNotification, DataAccessContext context);

        /// <summary>
        /// The push flag picks which status is updated, email or push. Callers must pass the same
        /// flag they used when claiming the notification.
        /// </summary>
        void UpdateNotificationStatus(Guid notificationId, bool isPushNotification, NotificationStatus newStatus, DataAccessContext context);

        /// <summary>
        /// This is nullable, so the status may be absent for the given id and kind.
        /// </summary>
        NotificationStatus? GetNotificationStatus(Guid notificationId, bool isPushNotification, DataAccessContext context);

        void DropNotification(Guid notificationId, DataAccessContext context);

        /// <summary>
        /// The overloads without a context run without one supplied by the caller.
        /// </summary>
        void DropSentNotifications();

        void DropSentNotifications(DataAccessContext context);

        /// <summary>
        /// Returns one notification to pending so that it can be claimed again. The timeout is in
        /// minutes.
        /// </summary>
        void ResetNotificationToPending(Guid notificationId, bool isPushNotification, int timeoutMinutes, DataAccessContext context);

        /// <summary>
        /// Sweeps all notifications and needs no context from the caller.
        /// </summary>
        void ResetTimedOutNotifications();

        List<SenderNotification> GetPendingNotifications(DataAccessContext context);

        List<SenderNotification> GetPendingNotifications();
    }
}
