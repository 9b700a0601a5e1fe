using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Engine.EngineNotificationDataAdapters
{
    /// <summary>
    /// The queue of notifications waiting for the sender services (table notification_queue).
    /// A notification being sent for longer than the timeout is put back to pending.
    /// </summary>
    public class EngineNotificationDataAdapter : IEngineNotificationDataAdapter
    {
        /// <summary>
        /// Only ResetTimedOutNotifications uses this value; ResetNotificationToPending takes its
        /// timeout from its caller.
        /// </summary>
        private const int SendingTimeoutMinutes = 10;
        /// <summary>
        /// The text ends in the FROM clause so a query can append its WHERE. The column order fixes
        /// the ordinals 0 to 20 that GetPendingNotifications reads, so the two must change
        /// together.
        /// </summary>
        private const string Columns = "id, tenant_id, action_type, action_id, mail_type, to_id, flow_id, flow_step_id, flow_stage_id, user_id, email, subject, body, " +
            "mail_format, send_on_behalf_of, message_suffix, link, sender_name, is_on_time_stage_alert, status, push_status FROM notification_queue";

        public void PersistNotification(SenderNotification notification, DataAccessContext context)
        {
            // The generated id is written back to the object, so the caller can refer to the
            // queued row.
            if (notification.NotificationId == Guid.Empty)
                notification.NotificationId = Guid.NewGuid();
            // Null strings go in as DBNull, while the ids, enums and flag are passed as they are.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO notification_queue (id, tenant_id, action_type, action_id, mail_type, to_id, flow_id, flow_step_id, flow_stage_id, user_id, " +
                "email, subject, body, mail_format, send_on_behalf_of, message_suffix, link, sender_name, is_on_time_stage_alert, status, push_status) VALUES " +
                "(@id, @tenant, @actionType, @action, @mailType, @to, @flow, @step, @stage, @user, @email, @subject, @body, @format, @behalf, @suffix, @link, @sender, @onTime, @status, @push)", context,
                DataAccessHelper.CreateParameter(context, "id", notification.NotificationId),
                DataAccessHelper.CreateParameter(context, "tenant", notification.TenantId),
                DataAccessHelper.CreateParameter(context, "actionType", (int)notification.ActionType),
                DataAccessHelper.CreateParameter(context, "action", notification.ActionId),
                DataAccessHelper.CreateParameter(context, "mailType", (int)notification.MailType),
                DataAccessHelper.CreateParameter(context, "to", notification.ToId),
                DataAccessHelper.CreateParameter(context, "flow", notification.FlowId),
                DataAccessHelper.CreateParameter(context, "step", notification.FlowStepId),
                DataAccessHelper.CreateParameter(context, "stage", notification.FlowStageId),
                DataAccessHelper.CreateParameter(context, "user", notification.UserId),
                DataAccessHelper.CreateParameter(context, "email", (object)notification.Email ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "subject", (object)notification.Subject ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "body", (object)notification.Body ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "format", (int)notification.MailFormat),
                DataAccessHelper.CreateParameter(context, "behalf", (object)notification.SendOnBehalfOf ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "suffix", (object)notification.MessageSuffix ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "link", (object)notification.Link ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "sender", (object)notification.SenderName ?? DBNull.Value),
                DataAccessHelper.CreateParameter(context, "onTime", notification.IsOnTimeStageAlert),
                DataAccessHelper.CreateParameter(context, "status", (int)notification.Status),
                DataAccessHelper.CreateParameter(context, "push", (int)notification.PushStatus));
        }

        /// <summary>
        /// Returns true only for the caller that moved the row from pending to sending. A second
        /// sender, a row that is not pending, or a missing id all get false.
        /// </summary>
        public bool TryUpdateNotificationStatusToSending(SenderNotification notification, bool isSendingPushNotification, DataAccessContext context)
        {
            // The column name is one of two literals, so the concatenated SQL only ever names
            // status or push_status.
            string column = isSendingPushNotification ? "push_status" : "status";
            int updated = DataAccessHelper.ExecuteNonQuery("UPDATE notification_queue SET " + column + " = @sending, time_sending = now() WHERE id = @id AND " + column + " = @pending", context,
                DataAccessHelper.CreateParameter(context, "sending", (int)NotificationStatus.Sending),
                DataAccessHelper.CreateParameter(context, "id", notification.NotificationId),
                DataAccessHelper.CreateParameter(context, "pending", (int)NotificationStatus.Pending));
            return updated == 1;
        }

        public void UpdateNotificationStatus(Guid notificationId, bool isPushNotification, NotificationStatus newStatus, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE notification_queue SET " + (isPushNotification ? "push_status" : "status") + " = @status WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "status", (int)newStatus),
                DataAccessHelper.CreateParameter(context, "id", notificationId));
        }

        public NotificationStatus? GetNotificationStatus(Guid notificationId, bool isPushNotification, DataAccessContext context)
        {
            object value = DataAccessHelper.ExecuteScalar("SELECT " + (isPushNotification ? "push_status" : "status") + " FROM notification_queue WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", notificationId));
            // A missing row and a NULL column both give null.
            return value == null || value is DBNull ? (NotificationStatus?)null : (NotificationStatus)Convert.ToInt32(value);
        }

        public void DropNotification(Guid notificationId, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM notification_queue WHERE id = @id", context, DataAccessHelper.CreateParameter(context, "id", notificationId));
        }

        /// <summary>
        /// Opens and disposes a context of its own.
        /// </summary>
        public void DropSentNotifications()
        {
            using (var context = new DataAccessContext())
                DropSentNotifications(context);
        }

        /// <summary>
        /// Drops the notifications whose mail and push are both sent or undeliverable.
        /// </summary>
        public void DropSentNotifications(DataAccessContext context)
        {
            // A row stays while either channel is still pending or sending. For example, a row
            // with status Sent and push_status Pending is kept.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM notification_queue WHERE status IN (@sent, @undeliverable) AND push_status IN (@sent, @undeliverable)", context,
                DataAccessHelper.CreateParameter(context, "sent", (int)NotificationStatus.Sent),
                DataAccessHelper.CreateParameter(context, "undeliverable", (int)NotificationStatus.Undeliverable));
        }

        public void ResetNotificationToPending(Guid notificationId, bool isPushNotification, int timeoutMinutes, DataAccessContext context)
        {
            string column = isPushNotification ? "push_status" : "status";
            // Only a row that is still sending, with time_sending older than the limit, goes back
            // to pending. With timeoutMinutes 10 at 12:30 UTC, that means rows marked before
            // 12:20. A row that finished in the meantime is left untouched.
            DataAccessHelper.ExecuteNonQuery("UPDATE notification_queue SET " + column + " = @pending WHERE id = @id AND " + column + " = @sending AND time_sending < @limit", context,
                DataAccessHelper.CreateParameter(context, "pending", (int)NotificationStatus.Pending),
                DataAccessHelper.CreateParameter(context, "id", notificationId),
                DataAccessHelper.CreateParameter(context, "sending", (int)NotificationStatus.Sending),
                DataAccessHelper.CreateParameter(context, "limit", TimestampFactory.Instance.UTCNow.AddMinutes(-timeoutMinutes)));
        }

        public void ResetTimedOutNotifications()
        {
            using (var context = new DataAccessContext())
            {
                // Each channel is reset on its own, because a row can be sending its mail while
                // its push is still pending.
                foreach (string column in new[] { "status", "push_status" })
                {
                    // The limit is computed for each column as TimestampFactory's UTC time minus
                    // SendingTimeoutMinutes.
                    DataAccessHelper.ExecuteNonQuery("UPDATE notification_queue SET " + column + " = @pending WHERE " + column + " = @sending AND time_sending < @limit", context,
                        DataAccessHelper.CreateParameter(context, "pending", (int)NotificationStatus.Pending),
                        DataAccessHelper.CreateParameter(context, "sending", (int)NotificationStatus.Sending),
                        DataAccessHelper.CreateParameter(context, "limit", TimestampFactory.Instance.UTCNow.AddMinutes(-SendingTimeoutMinutes)));
                }
            }
        }

        public List<SenderNotification> GetPendingNotifications()
        {
            using (var context = new DataAccessContext())
                return GetPendingNotifications(context);
        }

        public List<SenderNotification> GetPendingNotifications(DataAccessContext context)
        {
            var result = new List<SenderNotification>();
            // A row pending in either channel is returned, oldest queued first. The caller checks
            // Status and PushStatus to see which channel to send.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + Columns + " WHERE status = @pending OR push_status = @pending ORDER BY time_queued", context,
                DataAccessHelper.CreateParameter(context, "pending", (int)NotificationStatus.Pending)))
            {
                while (reader.Read())
                {
                    // NULL id columns read as Guid.Empty and NULL text reads as null.
                    result.Add(new SenderNotification
                    {
                        NotificationId = reader.GetGuid(0),
                        TenantId = reader.GetGuid(1),
                        ActionType = (ActionType)reader.GetInt32(2),
                        ActionId = reader.IsDBNull(3) ? Guid.Empty : reader.GetGuid(3),
                        MailType = (MailType)reader.GetInt32(4),
                        ToId = reader.IsDBNull(5) ? Guid.Empty : reader.GetGuid(5),
                        FlowId = reader.IsDBNull(6) ? Guid.Empty : reader.GetGuid(6),
                        FlowStepId = reader.IsDBNull(7) ? Guid.Empty : reader.GetGuid(7),
                        FlowStageId = reader.IsDBNull(8) ? Guid.Empty : reader.GetGuid(8),
                        UserId = reader.IsDBNull(9) ? Guid.Empty : reader.GetGuid(9),
                        Email = reader.IsDBNull(10) ? null : reader.GetString(10),
                        Subject = reader.IsDBNull(11) ? null : reader.GetString(11),
                        Body = reader.IsDBNull(12) ? null : reader.GetString(12),
                        MailFormat = (MailFormat)reader.GetInt32(13),
                        SendOnBehalfOf = reader.IsDBNull(14) ? null : reader.GetString(14),
                        MessageSuffix = reader.IsDBNull(15) ? null : reader.GetString(15),
                        Link = reader.IsDBNull(16) ? null : reader.GetString(16),
                        SenderName = reader.IsDBNull(17) ? null : reader.GetString(17),
                        IsOnTimeStageAlert = reader.GetBoolean(18),
                        Status = (NotificationStatus)reader.GetInt32(19),
                        PushStatus = (NotificationStatus)reader.GetInt32(20)
                    });
                }
            }
            return result;
        }
    }
}
