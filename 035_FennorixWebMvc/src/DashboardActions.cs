using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;
using Newtonsoft.Json.Linq;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's dashboard operations of the Backend API: the user's own dashboards (personal)
    /// and the package's, with their items.
    /// </summary>
    public partial class DashboardActions : FennorixActions
    {
        public DashboardActions()
        {
        }

        public DashboardActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        public async Task<List<DashboardModel>> GetAllDashboards(CancellationToken cancellationToken = default)
        {
            // Always the root package with inherited dashboards; the caller picks no package.
            var request = new CustomDashboardRequest(PackageInfo.RootPackageId) { IncludeInherited = true };
            var mine = await SessionManager.Connector.PutAsync<List<CustomDashboardMessage>>("GetMyCustomDashboards", request);
            var dashboards = await SessionManager.Connector.PutAsync<List<CustomDashboardMessage>>("GetCustomDashboardsRestrictedByPermissions", request);
            // Personal dashboards come first, then those the permissions allow.
            return mine.Concat(dashboards).Select(d => ToModel(d)).ToList();
        }

        public async Task<DashboardModel> GetDashboardDisplayInfo(Guid dashboardId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            // The items come as JSON without their message types: each is read as the message its ItemType names.
            var dashboard = await SessionManager.Connector.GetAsync<JObject>(
                isPersonal ? "GetMyCustomDashboardWithItems" : "GetCustomDashboardWithItems", new { customDashboardId = dashboardId });
            // Reads the dashboard's own fields; Items is then rebuilt from the raw JSON.
            var message = dashboard.ToObject<CustomDashboardWithItemsMessage>();
            // ItemType is an index into ItemMessageTypes, and a missing or out-of-range value
            // throws. A dashboard without Items gets an empty list.
            message.Items = (dashboard["Items"] ?? new JArray()).Select(item => (CustomDashboardItemMessage)item.ToObject(ItemMessageTypes[(int)item["ItemType"]])).ToList();
            return ToModel(message);
        }

        /// <summary>
        /// The order is the ItemType numbering: 0 view, 1 chart, 2 KPI. Reordering the array breaks
        /// how items are read.
        /// </summary>
        private static readonly Type[] ItemMessageTypes = { typeof(CustomViewDashboardItemMessage), typeof(CustomChartDashboardItemMessage), typeof(CustomKpiDashboardItemMessage) };

        public async Task<DashboardModel> GetPackageCustomDashboard(Guid dashboardId, bool isPersonal)
        {
            // Personal dashboards are read without permissions and the package's with them. The
            // result is read as CustomDashboardMessage, which ToModel turns into an empty item
            // list.
            return ToModel(await SessionManager.Connector.GetAsync<CustomDashboardMessage>(
                isPersonal ? "GetMyCustomDashboard" : "GetCustomDashboardWithPermissions", new { customDashboardId = dashboardId }));
        }

        public Task<DashboardMessage> GetDashboardMessage(Guid dashboardId)
        {
            // Always the package operation; there is no personal variant here.
            return SessionManager.Connector.GetAsync<DashboardMessage>("GetCustomDashboardWithItems", new { customDashboardId = dashboardId });
        }

        public Task<List<CustomDashboardMessage>> GetAllDashboardsToExport(Guid packageId)
        {
            return SessionManager.Connector.PutAsync<List<CustomDashboardMessage>>("GetCustomDashboards", new CustomDashboardRequest(packageId) { IncludeInherited = true });
        }

        public Task UpdateCustomDashboard(DashboardModel dashboard)
        {
            return SessionManager.Connector.PostAsync(dashboard.IsPersonal ? "UpdateMyCustomDashboard" : "UpdateCustomDashboard", ToMessage(dashboard));
        }

        public Task UpdateDashboardItems(DashboardModel dashboard)
        {
            // A system dashboard takes its own operation whatever IsPersonal says.
            string operation = dashboard.IsSystemDashboard ? "UpdateSystemDashboardItems" : dashboard.IsPersonal ? "UpdateMyCustomDashboardItems" : "UpdateCustomDashboardItems";
            return SessionManager.Connector.PostAsync(operation, ToMessage(dashboard));
        }

        public Task DeleteCustomDashboard(Guid dashboardId, bool isPersonal)
        {
            return SessionManager.Connector.DeleteAsync(isPersonal ? "DeleteMyCustomDashboard" : "DeleteCustomDashboard", new { customDashboardId = dashboardId });
        }

        public async Task ImportDashboards(DashboardMessage[] dashboards)
        {
            // Dashboards are imported one request at a time; a failure stops the loop after the
            // earlier imports.
            foreach (var dashboard in dashboards)
                await SessionManager.Connector.PostAsync("ImportCustomDashboard", dashboard);
        }

        private static DashboardModel ToModel(CustomDashboardMessage message)
        {
            // Only a message that carries items keeps them; any other message gives an empty list.
            return new DashboardModel
            {
                Id = message.Id,
                PackageId = message.PackageId,
                MemberId = message.MemberId,
                Name = message.Name,
                Description = message.Description,
                Layout = message.Layout,
                Items = ((message as CustomDashboardWithItemsMessage)?.Items ?? new List<CustomDashboardItemMessage>()).Select(ToModel).ToList()
            };
        }

        private static DashboardItemModel ToModel(CustomDashboardItemMessage item)
        {
            DashboardItemModel model;
            // An item of unknown kind becomes the base model and keeps only its position, size and
            // type.
            if (item is CustomViewDashboardItemMessage view)
                model = new ViewDashboardItemModel { ViewId = view.ViewId, IsPersonal = view.IsPersonal };
            else if (item is CustomChartDashboardItemMessage chart)
                model = new ChartDashboardItemModel { ChartId = chart.ChartId, IsPersonal = chart.IsPersonal };
            else if (item is CustomKpiDashboardItemMessage kpi)
                model = new KpiDashboardItemModel { KpiId = kpi.KpiId, IsPersonal = kpi.IsPersonal };
            else
                model = new DashboardItemModel();
            // The fields every kind shares are copied after the kind-specific ones.
            model.Id = item.Id;
            model.PositionX = item.PositionX;
            model.PositionY = item.PositionY;
            model.Width = item.Width;
            model.Height = item.Height;
            model.ItemType = item.ItemType;
            return model;
        }

        private static CustomDashboardWithItemsMessage ToMessage(DashboardModel dashboard)
        {
            return new CustomDashboardWithItemsMessage
            {
                Id = dashboard.Id,
                PackageId = dashboard.PackageId,
                MemberId = dashboard.MemberId,
                Name = dashboard.Name,
                Description = dashboard.Description,
                Layout = dashboard.Layout,
                Items = dashboard.Items.Select(ToMessage).ToList()
            };
        }

        private static CustomDashboardItemMessage ToMessage(DashboardItemModel item)
        {
            CustomDashboardItemMessage message;
            // Mirrors the item ToModel; a base model is sent as a base message with no view, chart
            // or KPI id.
            if (item is ViewDashboardItemModel view)
                message = new CustomViewDashboardItemMessage { ViewId = view.ViewId, IsPersonal = view.IsPersonal };
            else if (item is ChartDashboardItemModel chart)
                message = new CustomChartDashboardItemMessage { ChartId = chart.ChartId, IsPersonal = chart.IsPersonal };
            else if (item is KpiDashboardItemModel kpi)
                message = new CustomKpiDashboardItemMessage { KpiId = kpi.KpiId, IsPersonal = kpi.IsPersonal };
            else
                message = new CustomDashboardItemMessage();
            message.Id = item.Id;
            message.PositionX = item.PositionX;
            message.PositionY = item.PositionY;
            message.Width = item.Width;
            message.Height = item.Height;
            // ItemType comes from the model, not from which message class was built.
            message.ItemType = item.ItemType;
            return message;
        }
    }
}
