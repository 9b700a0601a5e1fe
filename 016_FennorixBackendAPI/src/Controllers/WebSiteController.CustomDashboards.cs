/*
 * Serves two read endpoints for custom dashboards; each hands its input unchanged to
 * CustomDashboardAction, after the session and package attributes are applied.
 */
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using System;
using System.Collections.Generic;
using System.Web.Http;


namespace Fennorix.Backend.API.Controllers
{
    public partial class WebSiteController : BaseController
    {
        /// <summary>
        /// PUT is used for a read, so Web API binds the complex request object from the body by
        /// default.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Post)]
        [PackageValidation(PackageOperation.Read)]
        public List<CustomDashboardMessage> GetCustomDashboardsRestrictedByPermissions(CustomDashboardRequest req)
        {
            return CustomDashboardAction.GetCustomDashboardsRestrictedByPermissions(req);
        }

        /// <summary>
        /// The simple Guid parameter binds from the route or query string rather than the body.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Post)]
        [PackageValidation(PackageOperation.Read,Fennorix.Backend.API.Handlers.PackageRequestType.GetById)]
        public CustomDashboardWithItemsMessage GetCustomDashboardWithItems(Guid customDashboardId)
        {
            return CustomDashboardAction.GetCustomDashboardWithItemsById(customDashboardId);
        }
    }
}
