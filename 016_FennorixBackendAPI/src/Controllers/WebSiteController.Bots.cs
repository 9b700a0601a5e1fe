using System;
using System.Collections.Generic;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The bots and the integrations a package declares, for the designer's list tabs.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public List<BotMessage> GetBots(Guid packageId)
        {
            return new BotAction(ActionId).GetBots(new SimplePackageRequestResponse(packageId));
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public IntegrationMessage GetTemplateIntegrations(Guid packageId)
        {
            return new TemplateIntegrationAction(ActionId).GetTemplateIntegrations(new SimplePackageRequestResponse(packageId));
        }
    }
}
