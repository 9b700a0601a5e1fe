using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Engine
{
    /// <summary>
    /// A notification to send, as the engine hands it to a sender listener.
    /// </summary>
    [Serializable]
    public class NotificationMessageRequest
    {
        public Guid NotificationId { get; set; }

        public Guid TenantId { get; set; }

        public SenderType SenderType { get; set; }

        public NotificationMessage Notification { get; set; }
    }
}
