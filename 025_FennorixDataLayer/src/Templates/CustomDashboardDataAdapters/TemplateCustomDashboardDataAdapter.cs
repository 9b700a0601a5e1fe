using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.Common;
using Fennorix.DataLayer.Lists;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates.CustomDashboardDataAdapters
{
    /// <summary>
    /// The dashboards of packages and users, their items and the roles allowed on them, in portable
    /// SQL; provider-specific adapters derive from it.
    /// </summary>
    public class TemplateCustomDashboardDataAdapter : GenericDataAdapter<TemplateCustomDashboard>, ITemplateCustomDashboardDataAdapter
    {
        protected const string ObjectType = "Dashboard";
        private const string Columns = "SELECT id, package_id, member_id, name, description, layout, is_highlight, restrict_permissions FROM template_custom_dashboard WHERE tenant_id = @tenant";

        protected override void FillImplementation(TemplateCustomDashboard persistibleObject, DataAccessContext context)
        {
            // Throws when no dashboard with this id exists for the tenant.
            TemplateCustomDashboard stored = GetFromQuery(Columns + " AND id = @id", context, DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id)).FirstOrDefault();
            if (stored == null)
                throw new ObjectNotFoundException(ObjectType + " " + persistibleObject.Id);
            persistibleObject.Name = stored.Name;
            persistibleObject.Description = stored.Description;
            persistibleObject.Layout = stored.Layout;
            persistibleObject.IsHighlight = stored.IsHighlight;
            persistibleObject.RestrictPermissions = stored.RestrictPermissions;
            persistibleObject.ContainerId = stored.ContainerId;
            persistibleObject.MemberId = stored.MemberId;
            persistibleObject.Permissions = stored.Permissions;
        }

        protected override void DropImplementation(TemplateCustomDashboard persistibleObject, DataAccessContext context)
        {
            ListItemPermissions.Drop(TenantId, ObjectType, "template_custom_dashboard", persistibleObject.Id, context);
        }

        /// <summary>
        /// Inserts the dashboard, or replaces the stored one with the same id, with its
        /// permissions; its items are kept.
        /// </summary>
        protected override void UpdateImplementation(TemplateCustomDashboard dashboard, DataAccessContext context)
        {
            // A factory, so the insert gets parameter objects of its own rather than the ones
            // already handed to the update command. An empty package or member is stored as NULL:
            // package dashboards have no member, personal ones have one.
            Func<IDataParameter[]> parameters = () => new[]
            {
                DataAccessHelper.CreateParameter(context, "id", dashboard.Id),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "package", dashboard.ContainerId == Guid.Empty ? (object)null : dashboard.ContainerId),
                DataAccessHelper.CreateParameter(context, "member", dashboard.MemberId == Guid.Empty ? (object)null : dashboard.MemberId),
                DataAccessHelper.CreateParameter(context, "name", dashboard.Name),
                DataAccessHelper.CreateParameter(context, "description", dashboard.Description),
                DataAccessHelper.CreateParameter(context, "layout", (int)dashboard.Layout),
                DataAccessHelper.CreateParameter(context, "highlight", dashboard.IsHighlight),
                DataAccessHelper.CreateParameter(context, "restrict", dashboard.RestrictPermissions)
            };
            // Zero rows updated means the tenant has no dashboard with this id yet, so it is
            // inserted instead.
            if (DataAccessHelper.ExecuteNonQuery("UPDATE template_custom_dashboard SET package_id = @package, member_id = @member, name = @name, description = @description, layout = @layout, " +
                    "is_highlight = @highlight, restrict_permissions = @restrict WHERE id = @id AND tenant_id = @tenant", context, parameters()) == 0)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_custom_dashboard (id, tenant_id, package_id, member_id, name, description, layout, is_highlight, restrict_permissions) " +
                    "VALUES (@id, @tenant, @package, @member, @name, @description, @layout, @highlight, @restrict)", context, parameters());
            // A permission that is not a dashboard permission is stored with the View operation.
            ListItemPermissions.Write(TenantId, ObjectType, dashboard.Id, dashboard.Permissions, context,
                p => (int)((p as TemplateCustomDashboardPermission)?.Operation ?? DashboardOperation.View));
        }

        /// <summary>
        /// The dashboards of the package (and of the packages above it, when inherited ones are
        /// included), or the owner's own when the constraints name one.
        /// </summary>
        public virtual List<TemplateCustomDashboard> GetCustomDashboards(PackageBase packageBase, TemplateCustomDashboardConstraints constraints, DataAccessContext context)
        {
            // With an owner given, the package is ignored and that member's own dashboards are
            // returned.
            if (constraints.Owner != Guid.Empty)
                return GetFromQuery(Columns + " AND member_id = @owner" + BuildQueryConstraints(constraints) + " ORDER BY display_order, name", context,
                    DataAccessHelper.CreateParameter(context, "owner", constraints.Owner));
            var parameters = new List<IDataParameter>();
            // The helpers add their parameters to the list and return the condition that uses
            // them.
            string packages = constraints.IncludeInherited ? ListItemPermissions.InPackagesAbove("package_id", new[] { packageBase.Id }, parameters, context)
                : ListItemPermissions.InList("package_id", new[] { packageBase.Id }, parameters, context);
            // "member_id IS NULL" keeps personal dashboards out of package lists.
            return GetFromQuery(Columns + " AND member_id IS NULL AND " + packages + BuildQueryConstraints(constraints) + " ORDER BY display_order, name", context, parameters.ToArray());
        }

        public virtual List<TemplateCustomDashboard> GetCustomDashboardsRestrictedByPermissions(PackageBase packageBase, User user, TemplateCustomDashboardConstraints constraints, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            // All of the package's dashboards are loaded first, then each one is checked for View.
            return GetCustomDashboards(packageBase, constraints, context)
                .Where(d => IsUserAllowedToAccessCustomDashboard(user, d, DashboardOperation.View, userSubstitutedMembers, context)).ToList();
        }

        /// <summary>
        /// A dashboard that restricts no permissions is open to all; else one of the user's roles,
        /// or of the users substituted, must be allowed the operation.
        /// </summary>
        public virtual bool IsUserAllowedToAccessCustomDashboard(User user, TemplateCustomDashboard dashboard, DashboardOperation operation, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            // The owner always has access, even when permissions are restricted.
            if (!dashboard.RestrictPermissions || dashboard.MemberId == user.Id)
                return true;
            // The user's own id is checked together with the substituted members; a null list
            // counts as none.
            return ListItemPermissions.IsAllowed(TenantId, ObjectType, dashboard.Id, (int)operation, new[] { user.Id }.Concat(userSubstitutedMembers ?? Enumerable.Empty<Guid>()), context);
        }

        public virtual TemplateCustomDashboard GetCustomDashboardWithItems(TemplateCustomDashboard dashboard, DataAccessContext context)
        {
            // Throws if the dashboard is gone. Any items already on the object are replaced.
            Fill(dashboard, context);
            dashboard.TemplateCustomDashboardItems = new List<TemplateCustomDashboardItem>();
            // Items come back row by row, left to right within a row.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, item_type, item_id, is_personal, position_x, position_y, width, height FROM template_custom_dashboard_item " +
                "WHERE tenant_id = @tenant AND dashboard_id = @dashboard ORDER BY position_y, position_x", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "dashboard", dashboard.Id)))
            {
                while (reader.Read())
                {
                    // The class is chosen from item_type: View and CustomChart have their own, and
                    // any other value becomes a KPI item. A NULL item_id becomes Guid.Empty.
                    var type = (DashboardItemType)reader.GetInt32(1);
                    Guid itemId = reader.IsDBNull(2) ? Guid.Empty : reader.GetGuid(2);
                    bool personal = reader.GetBoolean(3);
                    TemplateCustomDashboardItem item =
                        type == DashboardItemType.View ? new TemplateCustomViewDashboardItem { ViewId = itemId, IsPersonal = personal }
                        : type == DashboardItemType.CustomChart ? new TemplateCustomChartDashboardItem { ChartId = itemId, IsPersonal = personal }
                        : (TemplateCustomDashboardItem)new TemplateCustomKpiDashboardItem { KpiId = itemId, IsPersonal = personal };
                    item.Id = reader.GetGuid(0);
                    item.ItemType = type;
                    item.PositionX = reader.GetInt32(4);
                    item.PositionY = reader.GetInt32(5);
                    item.Width = reader.GetInt32(6);
                    item.Height = reader.GetInt32(7);
                    dashboard.TemplateCustomDashboardItems.Add(item);
                }
            }
            return dashboard;
        }

        /// <summary>
        /// Replaces the dashboard's items with its current ones.
        /// </summary>
        public virtual void UpdateCustomDashboardItems(TemplateCustomDashboard dashboard, DataAccessContext context)
        {
            // Delete, then re-insert: items missing from the list are dropped, and a null list
            // removes them all.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_custom_dashboard_item WHERE tenant_id = @tenant AND dashboard_id = @dashboard", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "dashboard", dashboard.Id));
            foreach (TemplateCustomDashboardItem item in dashboard.TemplateCustomDashboardItems ?? new List<TemplateCustomDashboardItem>())
            {
                // Writing takes the id from the item's class, but the type stored is ItemType, so
                // both must agree for reading to rebuild the same class.
                Guid itemId = (item as TemplateCustomViewDashboardItem)?.ViewId ?? (item as TemplateCustomChartDashboardItem)?.ChartId ?? (item as TemplateCustomKpiDashboardItem)?.KpiId ?? Guid.Empty;
                bool personal = (item as TemplateCustomViewDashboardItem)?.IsPersonal ?? (item as TemplateCustomChartDashboardItem)?.IsPersonal ?? (item as TemplateCustomKpiDashboardItem)?.IsPersonal ?? false;
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_custom_dashboard_item (id, tenant_id, dashboard_id, item_type, item_id, is_personal, position_x, position_y, width, height) " +
                    "VALUES (@id, @tenant, @dashboard, @type, @item, @personal, @x, @y, @width, @height)", context,
                    DataAccessHelper.CreateParameter(context, "id", item.Id == Guid.Empty ? Guid.NewGuid() : item.Id),
                    DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                    DataAccessHelper.CreateParameter(context, "dashboard", dashboard.Id),
                    DataAccessHelper.CreateParameter(context, "type", (int)item.ItemType),
                    DataAccessHelper.CreateParameter(context, "item", itemId),
                    DataAccessHelper.CreateParameter(context, "personal", personal),
                    DataAccessHelper.CreateParameter(context, "x", item.PositionX),
                    DataAccessHelper.CreateParameter(context, "y", item.PositionY),
                    DataAccessHelper.CreateParameter(context, "width", item.Width),
                    DataAccessHelper.CreateParameter(context, "height", item.Height));
            }
        }

        /// <summary>
        /// The conditions of the constraints that take no value: the highlighted dashboards only.
        /// </summary>
        protected virtual string BuildQueryConstraints(TemplateCustomDashboardConstraints constraints)
        {
            // Relies on is_highlight being usable as a condition by itself.
            return constraints.HighlightOnly ? " AND is_highlight" : string.Empty;
        }

        /// <summary>
        /// The dashboards a query selects (the columns of template_custom_dashboard, tenant as
        /// @tenant), each with its permissions.
        /// </summary>
        protected virtual List<TemplateCustomDashboard> GetFromQuery(string query, DataAccessContext context, params IDataParameter[] parameters)
        {
            var dashboards = new List<TemplateCustomDashboard>();
            // The tenant parameter is always appended, so callers must not pass one named
            // "tenant".
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(query, context,
                parameters.Concat(new[] { DataAccessHelper.CreateParameter(context, "tenant", TenantId) }).ToArray()))
            {
                while (reader.Read())
                    dashboards.Add(new TemplateCustomDashboard
                    {
                        Id = reader.GetGuid(0),
                        ContainerId = reader.IsDBNull(1) ? Guid.Empty : reader.GetGuid(1),
                        MemberId = reader.IsDBNull(2) ? Guid.Empty : reader.GetGuid(2),
                        Name = reader.GetString(3),
                        Description = reader.IsDBNull(4) ? null : reader.GetString(4),
                        Layout = (CustomDashboardLayout)reader.GetInt32(5),
                        IsHighlight = reader.GetBoolean(6),
                        RestrictPermissions = reader.GetBoolean(7)
                    });
            }
            // Permissions are read after the reader is disposed, so only one reader is open on the
            // context at a time.
            foreach (TemplateCustomDashboard dashboard in dashboards)
                dashboard.Permissions = ReadPermissions(dashboard.Id, context);
            return dashboards;
        }

        private List<TemplateCustomDashboardPermission> ReadPermissions(Guid dashboardId, DataAccessContext context)
        {
            var permissions = new List<TemplateCustomDashboardPermission>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT role_id, permission, operation FROM list_item_permission WHERE tenant_id = @tenant AND object_type = @type AND object_id = @id ORDER BY role_id, operation", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "type", ObjectType),
                DataAccessHelper.CreateParameter(context, "id", dashboardId)))
            {
                while (reader.Read())
                    permissions.Add(new TemplateCustomDashboardPermission
                    {
                        SecurityRoleId = reader.GetGuid(0),
                        Permission = (Qframework.Common.AccessLevel)reader.GetInt32(1),
                        Operation = (DashboardOperation)reader.GetInt32(2)
                    });
            }
            return permissions;
        }
    }
}
