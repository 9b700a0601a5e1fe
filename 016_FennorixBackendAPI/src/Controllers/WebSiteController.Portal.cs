using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qframework.BusinessLayer.Messages.Security;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The portal's operations its controllers call by name that the web site's controller did not
    /// publish: the user's work queues (the QControls' delegate picker) and the push notifications'
    /// client configuration (the tenant's enabled Firebase sender, without its server part) and
    /// subscriptions.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<SimpleSecurityMemberMessage> GetMyWorkQueues()
        {
            return UserAction.GetMyWorkQueues();
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public string GetFirebaseConfiguration()
        {
            var notifications = new NotificationAction(ActionId);
            var sender = notifications.GetNotificationSenderModels(false).FirstOrDefault(item => item.Type == SenderType.Firebase);
            if (sender == null)
                return null;
            var fcm = JsonConvert.DeserializeObject<FcmPushNotificationConfigurationModel>(notifications.GetNotificationSenderModel(sender.Id, true).CustomConfig ?? "{}");
            return JsonConvert.SerializeObject(new FirebaseConfigurationModel { ProjectId = fcm.ProjectId, WebApiKey = fcm.WebAPIKey, AuthDomain = fcm.AuthDomain, MessagingSenderId = fcm.MessagingSenderId, AppId = fcm.AppId });
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public void DeleteNotificationSubscriptions()
        {
            UserAction.DeleteNotificationSubscriptions();
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public void DeactivateNotificationSubscription(JObject request)
        {
            UserAction.DeactivateNotificationSubscription((string)request["subscriptionToken"]);
        }
    }
}
