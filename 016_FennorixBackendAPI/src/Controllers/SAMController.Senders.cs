using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The notification senders of the session's tenant (the SAM site's NotificationSenders page),
    /// through the notification action.
    /// </summary>
    public partial class SAMController
    {
        [HttpGet]
        [Session(ToolOperation.View)]
        public List<NotificationSenderModel> GetNotificationSenders()
        {
            return new NotificationAction(this.ActionId).GetNotificationSenderModels(true);
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public NotificationSenderModel GetNotificationSender(Guid notificationSenderId)
        {
            // Same call as the next method but with the flag false; both need only View.
            return new NotificationAction(this.ActionId).GetNotificationSenderModel(notificationSenderId, false);
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public NotificationSenderModel GetNotificationSenderWithRestrictedInformation(Guid notificationSenderId)
        {
            return new NotificationAction(this.ActionId).GetNotificationSenderModel(notificationSenderId, true);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public Guid UpdateNotificationSender(NotificationSenderModel notificationSender)
        {
            // Returns the id that the action reports for the saved sender.
            return new NotificationAction(this.ActionId).UpdateNotificationSender(notificationSender);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void EnableNotificationSender(GenericItemRequest<Guid> request)
        {
            // Enabling and disabling share one action call that differs only in its flag; the
            // sender's id comes in request.Item.
            new NotificationAction(this.ActionId).SetNotificationSenderEnabled(request.Item, true);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void DisableNotificationSender(GenericItemRequest<Guid> request)
        {
            new NotificationAction(this.ActionId).SetNotificationSenderEnabled(request.Item, false);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void DeleteNotificationSenders(GenericItemRequest<List<Guid>> request)
        {
            // Every id in request.Item is passed to the action in one call.
            new NotificationAction(this.ActionId).DeleteNotificationSenders(request.Item);
        }
    }
}
