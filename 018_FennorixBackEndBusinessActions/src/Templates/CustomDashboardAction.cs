using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates.CustomDashboardDataAdapters;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The dashboards of packages and of the session user (the "My" dashboards), and the views,
    /// charts and KPIs they show. A package dashboard that restricts its permissions is seen by
    /// the roles allowed to view it and changed by those allowed to modify it.
    /// </summary>
    public class CustomDashboardAction : SessionUserAction
    {
        public CustomDashboardAction(Guid actionId) : base(actionId)
        {
        }

        private TemplateCustomDashboardDataAdapter Adapter
        {
            get { return DataAdapterFactory.Instance.GetTemplateCustomDashboardDataAdapter(TenantId); }
        }

        public List<CustomDashboardMessage> GetMyCustomDashboards(CustomDashboardRequest req)
        {
            return GetDashboards(req, UserId, false);
        }

        public VoidResponse UpdateMyCustomDashboard(CustomDashboardMessage req)
        {
            Save(req, true, false, null);
            return new VoidResponse();
        }

        public VoidResponse UpdateMyCustomDashboardItems(CustomDashboardWithItemsMessage req)
        {
            Save(req, true, false, req.Items);
            return new VoidResponse();
        }

        public void DeleteMyCustomDashboardById(Guid customDashboardId)
        {
            using (var context = new DataAccessContext())
            {
                Adapter.Drop(GetMine(customDashboardId, context), context);
            }
        }

        public CustomDashboardMessage GetMyCustomDashboardById(Guid customDashboardId)
        {
            using (var context = new DataAccessContext())
            {
                return ToMessage(GetMine(customDashboardId, context), false, new CustomDashboardMessage());
            }
        }

        public CustomDashboardWithItemsMessage GetMyCustomDashboardWithItemsById(Guid customDashboardId)
        {
            using (var context = new DataAccessContext())
            {
                TemplateCustomDashboard dashboard = Adapter.GetCustomDashboardWithItems(GetMine(customDashboardId, context), context);
                return WithItems(dashboard, false);
            }
        }

        public VoidResponse UpdateCustomDashboard(CustomDashboardMessage req)
        {
            Save(req, false, true, null);
            return new VoidResponse();
        }

        public VoidResponse UpdateCustomDashboardItems(CustomDashboardWithItemsMessage req)
        {
            Save(req, false, true, req.Items);
            return new VoidResponse();
        }

        /// <summary>
        /// The items of a package's system dashboard, which no role restricts.
        /// </summary>
        public VoidResponse UpdateSystemDashboardItems(CustomDashboardWithItemsMessage req)
        {
            Save(req, false, false, req.Items);
            return new VoidResponse();
        }

        public List<CustomDashboardMessage> GetCustomDashboards(CustomDashboardRequest req)
        {
            return GetDashboards(req, Guid.Empty, false);
        }

        public void DeleteCustomDashboardById(Guid customDashboardId)
        {
            using (var context = new DataAccessContext())
            {
                TemplateCustomDashboard dashboard = Fill(customDashboardId, context);
                CheckAccess(dashboard, DashboardOperation.Modify, context);
                Adapter.Drop(dashboard, context);
            }
        }

        /// <summary>
        /// The dashboard with its permissions, and with its items when asked.
        /// </summary>
        public CustomDashboardMessage GetCustomDashboardWithPermissions(Guid customDashboardId, bool withContent)
        {
            using (var context = new DataAccessContext())
            {
                TemplateCustomDashboard dashboard = Fill(customDashboardId, context);
                CheckAccess(dashboard, DashboardOperation.View, context);
                if (!withContent)
                    return ToMessage(dashboard, true, new CustomDashboardMessage());
                return WithItems(Adapter.GetCustomDashboardWithItems(dashboard, context), true);
            }
        }

        public CustomDashboardMessage GetCustomDashboardWithPermissionsById(Guid customDashboardId)
        {
            return GetCustomDashboardWithPermissions(customDashboardId, false);
        }

        public CustomDashboardMessage GetCustomDashboardWithPermissionsAndContentById(Guid customDashboardId)
        {
            return GetCustomDashboardWithPermissions(customDashboardId, true);
        }

        /// <summary>
        /// Stores a dashboard exported from another installation under its own id, with its items
        /// when the message holds them.
        /// </summary>
        public VoidResponse ImportCustomDashboard(CustomDashboardMessage req)
        {
            Save(req, false, false, (req as CustomDashboardWithItemsMessage)?.Items);
            return new VoidResponse();
        }

        public List<CustomDashboardMessage> GetCustomDashboardsRestrictedByPermissions(CustomDashboardRequest req)
        {
            return GetDashboards(req, Guid.Empty, true);
        }

        public CustomDashboardMessage GetCustomDashboardById(Guid customDashboardId)
        {
            using (var context = new DataAccessContext())
            {
                TemplateCustomDashboard dashboard = Fill(customDashboardId, context);
                CheckAccess(dashboard, DashboardOperation.View, context);
                return ToMessage(dashboard, false, new CustomDashboardMessage());
            }
        }

        public CustomDashboardWithItemsMessage GetCustomDashboardWithItemsById(Guid customDashboardId)
        {
            using (var context = new DataAccessContext())
            {
                TemplateCustomDashboard dashboard = Fill(customDashboardId, context);
                CheckAccess(dashboard, DashboardOperation.View, context);
                return WithItems(Adapter.GetCustomDashboardWithItems(dashboard, context), false);
            }
        }

        private TemplateCustomDashboard Fill(Guid dashboardId, DataAccessContext context)
        {
            var dashboard = new TemplateCustomDashboard { Id = dashboardId };
            Adapter.Fill(dashboard, context);
            return dashboard;
        }

        private TemplateCustomDashboard GetMine(Guid dashboardId, DataAccessContext context)
        {
            TemplateCustomDashboard dashboard = Fill(dashboardId, context);
            if (dashboard.MemberId != UserId)
                throw new FunctionalException(Resources.NotAuthorizedToAccessDashboard.Replace("[name]", dashboard.Name));
            return dashboard;
        }

        private void CheckAccess(TemplateCustomDashboard dashboard, DashboardOperation operation, DataAccessContext context)
        {
            if (!Adapter.IsUserAllowedToAccessCustomDashboard(CurrentUser, dashboard, operation, SubstitutedMembers, context))
                throw new FunctionalException(operation == DashboardOperation.Modify ? Resources.CustomDashboardBelongsToAnotherUser
                    : Resources.NotAuthorizedToAccessDashboard.Replace("[name]", dashboard.Name));
        }

        private List<CustomDashboardMessage> GetDashboards(CustomDashboardRequest req, Guid owner, bool restricted)
        {
            var constraints = new TemplateCustomDashboardConstraints { IncludeInherited = req.IncludeInherited, Owner = owner, HighlightOnly = req.HighlightOnly };
            using (var context = new DataAccessContext())
            {
                var package = new Package(req.PackageId);
                List<TemplateCustomDashboard> dashboards = restricted
                    ? Adapter.GetCustomDashboardsRestrictedByPermissions(package, CurrentUser, constraints, SubstitutedMembers, context)
                    : Adapter.GetCustomDashboards(package, constraints, context);
                return dashboards.Select(d => ToMessage(d, false, new CustomDashboardMessage())).ToList();
            }
        }

        /// <summary>
        /// Stores a dashboard: a user's own one (a stored one must be the user's), or a package's
        /// one (which the user must be allowed to modify when asked), and its items when given.
        /// </summary>
        private void Save(CustomDashboardMessage req, bool mine, bool checkModify, List<CustomDashboardItemMessage> items)
        {
            if (req.Id == Guid.Empty)
                req.Id = Guid.NewGuid();
            using (var context = new DataAccessContext())
            {
                var stored = new TemplateCustomDashboard { Id = req.Id };
                bool exists = true;
                try
                {
                    Adapter.Fill(stored, context);
                }
                catch (ObjectNotFoundException)
                {
                    exists = false;
                }
                if (exists && mine && stored.MemberId != UserId)
                    throw new FunctionalException(Resources.CustomDashboardBelongsToAnotherUser);
                if (exists && checkModify)
                    CheckAccess(stored, DashboardOperation.Modify, context);

                TemplateCustomDashboard dashboard = ToEntity(req);
                dashboard.MemberId = mine ? UserId : Guid.Empty;
                Adapter.Update(dashboard, context);
                if (items != null)
                {
                    dashboard.TemplateCustomDashboardItems = items.Select(ToEntity).ToList();
                    Adapter.UpdateCustomDashboardItems(dashboard, context);
                }
            }
        }

        private static TemplateCustomDashboard ToEntity(CustomDashboardMessage message)
        {
            return new TemplateCustomDashboard
            {
                Id = message.Id,
                Name = message.Name,
                Description = message.Description,
                Layout = message.Layout,
                RestrictPermissions = message.RestrictPermissions,
                IsHighlight = message.IsHighlight,
                ContainerId = message.PackageId,
                MemberId = message.MemberId,
                Permissions = (message.Permissions ?? new List<CustomDashboardPermissionMessage>()).Where(p => p.SecurityRole != null)
                    .Select(p => new TemplateCustomDashboardPermission { SecurityRoleId = p.SecurityRole.Id, Permission = p.Permission, Operation = p.Operation }).ToList()
            };
        }

        private static T ToMessage<T>(TemplateCustomDashboard dashboard, bool withPermissions, T message) where T : CustomDashboardMessage
        {
            message.Id = dashboard.Id;
            message.Name = dashboard.Name;
            message.Description = dashboard.Description;
            message.Layout = dashboard.Layout;
            message.RestrictPermissions = dashboard.RestrictPermissions;
            message.IsHighlight = dashboard.IsHighlight;
            message.PackageId = dashboard.ContainerId;
            message.MemberId = dashboard.MemberId;
            message.Permissions = withPermissions && dashboard.Permissions != null
                ? dashboard.Permissions.Select(p => new CustomDashboardPermissionMessage { SecurityRole = new SimpleSecurityRoleMessage(p.SecurityRoleId), Permission = p.Permission, Operation = p.Operation }).ToList()
                : null;
            return message;
        }

        private static CustomDashboardWithItemsMessage WithItems(TemplateCustomDashboard dashboard, bool withPermissions)
        {
            CustomDashboardWithItemsMessage message = ToMessage(dashboard, withPermissions, new CustomDashboardWithItemsMessage());
            message.Items = dashboard.TemplateCustomDashboardItems.Select(ToMessage).ToList();
            return message;
        }

        private static TemplateCustomDashboardItem ToEntity(CustomDashboardItemMessage message)
        {
            TemplateCustomDashboardItem item;
            if (message is CustomViewDashboardItemMessage view)
                item = new TemplateCustomViewDashboardItem { ViewId = view.ViewId, IsPersonal = view.IsPersonal, ItemType = DashboardItemType.View };
            else if (message is CustomChartDashboardItemMessage chart)
                item = new TemplateCustomChartDashboardItem { ChartId = chart.ChartId, IsPersonal = chart.IsPersonal, ItemType = DashboardItemType.CustomChart };
            else if (message is CustomKpiDashboardItemMessage kpi)
                item = new TemplateCustomKpiDashboardItem { KpiId = kpi.KpiId, IsPersonal = kpi.IsPersonal, ItemType = DashboardItemType.Kpi };
            else
                item = new TemplateCustomDashboardItem { ItemType = message.ItemType };
            item.Id = message.Id;
            item.PositionX = message.PositionX;
            item.PositionY = message.PositionY;
            item.Width = message.Width;
            item.Height = message.Height;
            return item;
        }

        private static CustomDashboardItemMessage ToMessage(TemplateCustomDashboardItem item)
        {
            CustomDashboardItemMessage message;
            if (item is TemplateCustomViewDashboardItem view)
                message = new CustomViewDashboardItemMessage { ViewId = view.ViewId, IsPersonal = view.IsPersonal };
            else if (item is TemplateCustomChartDashboardItem chart)
                message = new CustomChartDashboardItemMessage { ChartId = chart.ChartId, IsPersonal = chart.IsPersonal };
            else if (item is TemplateCustomKpiDashboardItem kpi)
                message = new CustomKpiDashboardItemMessage { KpiId = kpi.KpiId, IsPersonal = kpi.IsPersonal };
            else
                message = new CustomDashboardItemMessage();
            message.Id = item.Id;
            message.ItemType = item.ItemType;
            message.PositionX = item.PositionX;
            message.PositionY = item.PositionY;
            message.Width = item.Width;
            message.Height = item.Height;
            return message;
        }
    }
}
