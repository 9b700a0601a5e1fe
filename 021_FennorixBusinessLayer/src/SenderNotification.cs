using System;
using Fennorix.Common;
using Qframework.Common;

namespace Fennorix.BusinessLayer
{
    /// <summary>
    /// Outgoing notification about a flow, stage or step, carrying recipient, content, tenant and
    /// delivery state.
    /// </summary>
    public class SenderNotification
    {
        public Guid NotificationId { get; set; }
        public ActionType ActionType { get; set; }
        public Guid ActionId { get; set; }
        public MailType MailType { get; set; }
        public Guid ToId { get; set; }
        public Guid FlowStepId { get; set; }
        public Guid FlowStageId { get; set; }
        /// <summary>
        /// Flow, stage and step ids are Guids, so an unset one reads as Guid.Empty, not null.
        /// </summary>
        public Guid FlowId { get; set; }
        public Guid UserId { get; set; }
        public string Subject { get; set; }
        public MailFormat MailFormat { get; set; }
        /// <summary>
        /// Read together with MailFormat, which sets how this text is rendered.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// On behalf of information
        /// </summary>
        public string SendOnBehalfOf { get; set; }

        /// <summary>
        /// Message suffix
        /// </summary>
        public string MessageSuffix { get; set; }

        /// <summary>
        /// Recipient email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Url of stage
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Name of sender
        /// </summary>
        public string SenderName { get; set; }

        /// <summary>
        /// Notification is on stage passed time period
        /// </summary>
        public bool IsOnTimeStageAlert { get; set; }

        /// <summary>
        /// Current tenant Id
        /// </summary>
        public Guid TenantId { get; set; }

        /// <summary>
        /// Send status of notification
        /// </summary>
        public NotificationStatus Status { get; set; }

        /// <summary>
        /// Push status of notification
        /// </summary>
        public NotificationStatus PushStatus { get; set; }
    }
}
