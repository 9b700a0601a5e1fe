using System;
using System.Collections.Generic;
using System.Web.Http;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// Manages actions, such as the backend server, to be performed to the website
    /// </summary>
    public partial class WebSiteController : BaseController
    {
        #region packages

        #region Lists

        #region Views

        /// <summary>
        /// Gets all the tasks to my user
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration)]
        public ListResponse GetAllTasksTo(PackageListRequest req)
        {
            // All list views share the same guard: a tool-configuration session plus
            // ReadTemplateConfiguration on the package. A request that fails either attribute
            // never reaches PackageLists.
            return PackageLists.GetAllTasksTo(req);
        }

        /// <summary>
        /// Gets the created actions
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration)]
        public ListResponse GetActions(PackageListRequest req)
        {
            return PackageLists.GetActions(req);
        }

        /// <summary>
        /// Gets the actions to my user
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration)]
        public ListResponse GetActionsTo(PackageListRequest req)
        {
            return PackageLists.GetActionsTo(req);
        }

        /// <summary>
        /// Gets all the actions
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration)]
        public ListResponse GetAllActions(PackageListRequest req)
        {
            return PackageLists.GetAllActions(req);
        }

        /// <summary>
        /// Gets all the actions to my user
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration)]
        public ListResponse GetAllActionsTo(PackageListRequest req)
        {
            return PackageLists.GetAllActionsTo(req);
        }

        /// <summary>
        /// Gets the created notifications
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration)]
        public ListResponse GetNotifications(PackageListRequest req)
        {
            return PackageLists.GetNotifications(req);
        }

        /// <summary>
        /// Gets the notifications to my user
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration)]
        public ListResponse GetNotificationsTo(PackageListRequest req)
        {
            return PackageLists.GetNotificationsTo(req);
        }

        /// <summary>
        /// Gets the work queue tasks to my user
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        public ListResponse GetWorkQueueTasksTo(WorkQueueTasksToListRequest req)
        {
            // This is the only list endpoint here without a PackageValidation attribute, so only
            // the session check applies. It also takes a WorkQueueTasksToListRequest rather than a
            // PackageListRequest. Adding package validation would change who can call it.
            return PackageLists.GetWorkQueueTasksTo(req);
        }
        #endregion

        #endregion

        #region TemplateKpi

        protected TemplateKpiAction TemplateKpiAction
        {
            // A new TemplateKpiAction is built on every access, bound to the ActionId current at
            // that moment. No state carries over between calls, even two within one request. Do
            // not cache it in a field, or a later request could run under an earlier ActionId.
            get { return new TemplateKpiAction(ActionId); }
        }

        /// <summary>
        /// Updates a my template KPi.
        /// </summary>
        /// <param name="req">The req.</param>
        /// <returns>Returns the template KPi request response</returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        public TemplateKpiRequestResponse UpdateMyTemplateKpi(TemplateKpiMessage req)
        {
            // The "My" KPI endpoints carry only the session attribute, with no package permission
            // check. Any valid session can reach them, so scoping to the caller's own KPIs happens
            // inside TemplateKpiAction.
            return TemplateKpiAction.UpdateMyTemplateKpi(req);
        }

        /// <summary>
        /// Deletes my template Kpi.
        /// </summary>
        /// <param name="kpiId">The kpi identifier.</param>
        [HttpDelete]
        [Session(ToolOperation.ToolConfiguration)]
        public void DeleteMyTemplateKpi(Guid kpiId)
        {
            // This is an HTTP DELETE whose kpiId comes from the query string. It returns nothing,
            // so the client gets no body either way.
            TemplateKpiAction.DeleteMyTemplateKpiById(kpiId);
        }

        /// <summary>
        /// Gets my template Kpi.
        /// </summary>
        /// <param name="kpiId">The kpi identifier.</param>
        [HttpGet]
        [Session(ToolOperation.ToolConfiguration)]
        public TemplateKpiMessage GetMyTemplateKpi(Guid kpiId)
        {
            // Only the session check applies here, the same as the other "My" KPI endpoints.
            return TemplateKpiAction.GetMyTemplateKpiById(kpiId);
        }

        /// <summary>
        /// Gets my template production version KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        /// <returns>Returns the KpiResponse</returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMyTemplateProductionVersionKpi(KpiRequest req)
        {
            // The KPI query endpoints from here to GetTemplateProductionVersionKpi all require
            // ReadGraphQuery rather than ReadTemplateConfiguration. They differ only in the
            // TemplateKpiAction method called.
            return TemplateKpiAction.GetMyTemplateProductionVersionKpi(req);
        }

        /// <summary>
        /// Gets my flow KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMyFlowKpi(KpiRequest req)
        {
            // The "My" variants still go through ReadGraphQuery package validation, unlike the
            // "My" update, delete and get calls above.
            return TemplateKpiAction.GetMyFlowKpi(req);
        }

        /// <summary>
        /// Gets my flow action KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMyFlowActionKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetMyFlowActionKpi(req);
        }

        /// <summary>
        /// Gets my flow notification KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMyFlowNotificationKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetMyFlowNotificationKpi(req);
        }

        /// <summary>
        /// Gets my current flow task KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMyCurrentFlowTaskKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetMyCurrentFlowTaskKpi(req);
        }

        /// <summary>
        /// Gets my current flow action KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMyCurrentFlowActionKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetMyCurrentFlowActionKpi(req);
        }

        /// <summary>
        /// Gets the flow KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetFlowKpi(KpiRequest req)
        {
            // The non-"My" counterpart of GetMyFlowKpi. It has the same attributes, so the
            // difference lies only in TemplateKpiAction.
            return TemplateKpiAction.GetFlowKpi(req);
        }

        /// <summary>
        /// Gets the current flow task KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetCurrentFlowTaskKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetCurrentFlowTaskKpi(req);
        }

        /// <summary>
        /// Gets the flow task KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetFlowTaskKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetFlowTaskKpi(req);
        }

        /// <summary>
        /// Gets the current flow task to KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetCurrentFlowTaskToKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetCurrentFlowTaskToKpi(req);
        }

        /// <summary>
        /// returns the flow task to KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetFlowTaskToKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetFlowTaskToKpi(req);
        }

        /// <summary>
        /// Gets the flow notification KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetFlowNotificationKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetFlowNotificationKpi(req);
        }

        /// <summary>
        /// Gets the flow notification to KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetFlowNotificationToKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetFlowNotificationToKpi(req);
        }

        /// <summary>
        /// Gets the current flow action KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetCurrentFlowActionKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetCurrentFlowActionKpi(req);
        }

        /// <summary>
        /// Gets the flow action KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetFlowActionKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetFlowActionKpi(req);
        }

        /// <summary>
        /// Gets the current flow action to KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetCurrentFlowActionToKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetCurrentFlowActionToKpi(req);
        }

        /// <summary>
        /// Gets the flow action to KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetFlowActionToKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetFlowActionToKpi(req);
        }

        /// <summary>
        /// Gets the template production version KPI.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetTemplateProductionVersionKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetTemplateProductionVersionKpi(req);
        }


        /// <summary>
        /// Updates a template KPi.
        /// </summary>
        /// <param name="req">The req.</param>
        /// <returns>Returns the template KPi request response</returns>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.CreatePublish)]
        public TemplateKpiRequestResponse UpdateTemplateKpi(TemplateKpiMessage req)
        {
            // Changing a package KPI needs CreatePublish. The personal UpdateMyTemplateKpi needs
            // only a session.
            return TemplateKpiAction.UpdateTemplateKpi(req);
        }

        /// <summary>
        /// Deletes the template Kpi.
        /// </summary>
        /// <param name="kpiId">The kpi identifier.</param>
        [HttpDelete]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.CreatePublish, CheckOutStatusRequired.WithoutCheckOut, PackageRequestType.BasicModification)]
        public void DeleteTemplateKpi(Guid kpiId)
        {
            // This delete adds WithoutCheckOut and BasicModification to the CreatePublish check.
            // The checkout status and request type are therefore part of the permission rule for
            // removing a package KPI.
            TemplateKpiAction.DeleteTemplateKpiById(kpiId);
        }

        /// <summary>
        /// Gets the template Kpis.
        /// </summary>
        /// <param name="req">The req.</param>
        /// <returns>
        /// Returns a list of template Kpis
        /// </returns>
        [HttpPut]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.CreatePublish)]
        public List<TemplateKpiMessage> GetTemplateKpis(TemplateKpiRequestResponse req)
        {
            // This is a read exposed as HTTP PUT, so the request object travels in the body. It
            // still requires CreatePublish, a stricter permission than the restricted variant
            // below.
            return TemplateKpiAction.GetTemplateKpis(req);
        }

        /// <summary>
        /// Gets the template Kpis with restricted by permissions.
        /// </summary>
        /// <param name="req">The req.</param>
        /// <returns>
        /// Returns a list of template Kpis
        /// </returns>
        [HttpPut]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration)]
        public List<TemplateKpiMessage> GetTemplateKpisRestrictedByPermissions(TemplateKpiRequestResponse req)
        {
            // This is the read-permission counterpart of GetTemplateKpis. It needs only
            // ReadTemplateConfiguration, and its results are restricted by permissions inside
            // TemplateKpiAction.
            return TemplateKpiAction.GetTemplateKpisRestrictedByPermissions(req);
        }

        /// <summary>
        /// Gets the template Kpi.
        /// </summary>
        /// <param name="kpiId">The kpi identifier.</param>
        /// <returns>
        /// Returns a template Kpi
        /// </returns>
        [HttpGet]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration, CheckOutStatusRequired.WithoutCheckOut, PackageRequestType.BasicModification)]
        public TemplateKpiMessage GetTemplateKpi(Guid kpiId)
        {
            // A GET by id, validated as ReadTemplateConfiguration with WithoutCheckOut and
            // BasicModification, the same status and request type used by DeleteTemplateKpi.
            return TemplateKpiAction.GetTemplateKpiById(kpiId);
        }

        /// <summary>
        /// Gets the template Kpi with permissions.
        /// </summary>
        /// <param name="kpiId">The kpi identifier.</param>
        /// <returns>
        /// Returns a template Kpi
        /// </returns>
        [HttpGet]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration, CheckOutStatusRequired.WithoutCheckOut, PackageRequestType.BasicModification)]
        public TemplateKpiMessage GetTemplateKpiWithPermissions(Guid kpiId)
        {
            // The attributes are identical to GetTemplateKpi. The only difference is that the
            // permissions are returned along with the KPI.
            return TemplateKpiAction.GetTemplateKpiWithPermissionsById(kpiId);
        }

        /// <summary>
        /// Imports the template Kpi.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.CreatePublish)]
        public void ImportTemplateKpi(TemplateKpiMessage req)
        {
            // Import requires CreatePublish, the same as UpdateTemplateKpi, and returns no result
            // to the caller.
            TemplateKpiAction.ImportTemplateKpi(req);
        }
        #endregion

        #region CustomDashboard

        private CustomDashboardAction CustomDashboardAction
        {
            // Like TemplateKpiAction, this builds a fresh CustomDashboardAction from the current
            // ActionId on each access. It is private, unlike the protected KPI property, so
            // derived controllers cannot reach it.
            get { return new CustomDashboardAction(ActionId); }
        }

        #region Library

        /// <summary>
        /// Updates a my CustomDashboard.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        public void UpdateMyCustomDashboard(CustomDashboardMessage req)
        {
            // Personal dashboard endpoints from here to UpdateMyCustomDashboardItems check only
            // the session, with no PackageValidation.
            CustomDashboardAction.UpdateMyCustomDashboard(req);
        }

        /// <summary>
        /// Deletes my CustomDashboard.
        /// </summary>
        /// <param name="customDashboardId">The customDashboard identifier.</param>
        [HttpDelete]
        [Session(ToolOperation.ToolConfiguration)]
        public void DeleteMyCustomDashboard(Guid customDashboardId)
        {
            // This is an HTTP DELETE with the id in the query string. It returns nothing.
            CustomDashboardAction.DeleteMyCustomDashboardById(customDashboardId);
        }

        /// <summary>
        /// Gets my CustomDashboard.
        /// </summary>
        /// <param name="customDashboardId">The customDashboard identifier.</param>
        [HttpGet]
        [Session(ToolOperation.ToolConfiguration)]
        public CustomDashboardMessage GetMyCustomDashboard(Guid customDashboardId)
        {
            return CustomDashboardAction.GetMyCustomDashboardById(customDashboardId);
        }

        /// <summary>
        /// Gets my CustomDashboard with its items.
        /// </summary>
        /// <param name="customDashboardId">The customDashboard identifier.</param>
        [HttpGet]
        [Session(ToolOperation.ToolConfiguration)]
        public CustomDashboardWithItemsMessage GetMyCustomDashboardWithItems(Guid customDashboardId)
        {
            // This returns the dashboard together with its items, unlike GetMyCustomDashboard,
            // which returns the plain CustomDashboardMessage.
            return CustomDashboardAction.GetMyCustomDashboardWithItemsById(customDashboardId);
        }

        /// <summary>
        /// Updates my CustomDashboard items.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        public void UpdateMyCustomDashboardItems(CustomDashboardWithItemsMessage req)
        {
            // Items are sent as a CustomDashboardWithItemsMessage, separate from
            // UpdateMyCustomDashboard, which takes the dashboard message without items.
            CustomDashboardAction.UpdateMyCustomDashboardItems(req);   
        }
        #endregion

        #region Package

        /// <summary>
        /// Updates a custom dashboard.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ManageDashboards)]
        public void UpdateCustomDashboard(CustomDashboardMessage req)
        {
            // Package dashboards need ManageDashboards, while the "My" versions above need only a
            // session.
            CustomDashboardAction.UpdateCustomDashboard(req);
        }

        /// <summary>
        /// Updates the custom dashboard items.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ManageDashboards)]
        public void UpdateCustomDashboardItems(CustomDashboardWithItemsMessage req)
        {
            CustomDashboardAction.UpdateCustomDashboardItems(req);
        }

        /// <summary>
        /// Updates the system dashboard items.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.EditSystemFlowConfiguration)]
        public void UpdateSystemDashboardItems(CustomDashboardWithItemsMessage req)
        {
            // System dashboard items are guarded by EditSystemFlowConfiguration rather than
            // ManageDashboards. Holding dashboard management rights alone is not enough here.
            CustomDashboardAction.UpdateSystemDashboardItems(req);
        }

        /// <summary>
        /// Gets the custom dashboards.
        /// </summary>
        /// <param name="req">The req.</param>
        /// <returns>Returns a list of Custom dashboard values</returns>
        [HttpPut]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ManageDashboards)]
        public List<CustomDashboardMessage> GetCustomDashboards(CustomDashboardRequest req)
        {
            // This is a read exposed as HTTP PUT so the CustomDashboardRequest travels in the
            // body. It requires ManageDashboards.
            return CustomDashboardAction.GetCustomDashboards(req);
        }

        /// <summary>
        /// Deletes a Custom Dashboard.
        /// </summary>
        /// <param name="customDashboardId">Custom dashboard id.</param>
        [HttpDelete]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ManageDashboards, CheckOutStatusRequired.WithoutCheckOut, PackageRequestType.ManagementDashboards)]
        public void DeleteCustomDashboard(Guid customDashboardId)
        {
            // This delete validates with WithoutCheckOut and the ManagementDashboards request
            // type, not BasicModification as the KPI delete does.
            CustomDashboardAction.DeleteCustomDashboardById(customDashboardId);
        }

        /// <summary>
        /// Gets Custom dashboard values and permissions.
        /// </summary>
        /// <param name="customDashboardId">Custom dashboard id.</param>
        /// <returns>Returns Custom dashboard values</returns>
        [HttpGet]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration, CheckOutStatusRequired.WithoutCheckOut, PackageRequestType.ManagementDashboards)]
        public CustomDashboardMessage GetCustomDashboardWithPermissions(Guid customDashboardId)
        {
            // Reading a dashboard with its permissions needs only ReadTemplateConfiguration, using
            // the same status and request type as the dashboard delete.
            return CustomDashboardAction.GetCustomDashboardWithPermissionsById(customDashboardId);
        }

        /// <summary>
        /// Gets Custom dashboard values and permissions and content.
        /// </summary>
        /// <param name="customDashboardId">Custom dashboard id.</param>
        /// <returns>Returns Custom dashboard values</returns>
        [HttpGet]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration, CheckOutStatusRequired.WithoutCheckOut, PackageRequestType.ManagementDashboards)]
        public CustomDashboardMessage GetCustomDashboardWithPermissionsAndContent(Guid customDashboardId)
        {
            // The attributes match GetCustomDashboardWithPermissions. This variant also returns
            // the dashboard content.
            return CustomDashboardAction.GetCustomDashboardWithPermissionsAndContentById(customDashboardId);
        }

        /// <summary>
        /// Imports the custom dashboard.
        /// </summary>
        /// <param name="req">The req.</param>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ManageDashboards)]
        public void ImportCustomDashboard(CustomDashboardMessage req)
        {
            // Import requires ManageDashboards, like UpdateCustomDashboard, and returns nothing.
            CustomDashboardAction.ImportCustomDashboard(req);
        }


        #endregion

        #endregion

        #endregion
    }
}
