using System;
using Fennorix.BusinessLayer.Models.Configuration;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Engine
{
    /// <summary>
    /// The session's tenant's notification senders, saved by the system administrator.
    /// </summary>
    public partial class NotificationActionGateway
    {
        public Guid UpdateNotificationSender(GenericItemRequest<NotificationSenderModel> req)
        {
            return NotificationAction.UpdateNotificationSender(req.Item);
        }
    }
}
