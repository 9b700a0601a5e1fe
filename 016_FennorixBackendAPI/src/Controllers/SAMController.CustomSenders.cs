using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Newtonsoft.Json.Linq;
using System;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The session's tenant's own settings of a notification sender (the sender page's configuration
    /// panel). The settings come as the JSON of the sender type's model, which the back end reads by the
    /// stored sender's type.
    /// </summary>
    public partial class SAMController
    {
        [HttpGet]
        [Session(ToolOperation.View)]
        public CustomSenderConfigurationModel GetCustomSenderConfiguration(Guid notificationSenderId)
        {
            return new NotificationAction(this.ActionId).GetCustomSenderConfiguration(notificationSenderId, false);
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public CustomSenderConfigurationModel GetCustomSenderConfigurationWithRestrictedInformation(Guid notificationSenderId)
        {
            return new NotificationAction(this.ActionId).GetCustomSenderConfiguration(notificationSenderId, true);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void UpdateCustomSenderConfiguration(JObject senderConfiguration)
        {
            new NotificationAction(this.ActionId).UpdateCustomSenderConfiguration(senderConfiguration["SenderId"].ToObject<Guid>(), senderConfiguration["Enabled"].ToObject<bool>(),
                senderConfiguration["Configuration"]);
        }
    }
}
