using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's settings: the package operations its security panel grants, whether
    /// the AI assistant may be used, and the tenant's enabled mail senders.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<PackageOperation> GetSecurityBPMOperations()
        {
            return Enum.GetValues(typeof(PackageOperation)).Cast<PackageOperation>().ToList();
        }

        /// <summary>
        /// The assistant is enabled where a licence of the tenant gives AI credits.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public bool IsAIAssistantEnabled()
        {
            return new AIAssistantAction(ActionId).GetStatus() != AIAssistantAction.Deactivated;
        }

        /// <summary>
        /// The tenant's enabled mail senders (of type Email, which the SMTP sender service sends through).
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<NotificationSenderModel> GetEnabledSMTPTenantNotificationsSendersConfigurations()
        {
            return NotificationAction.GetNotificationSenderModels(false).Where(sender => sender.Type == SenderType.Email).ToList();
        }
    }
}
