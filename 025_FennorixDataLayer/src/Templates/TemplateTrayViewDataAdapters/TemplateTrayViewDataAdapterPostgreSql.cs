using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.DataLayer.Lists;
using Fennorix.DataLayer.Templates.TemplateViewDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateTrayViewDataAdapters
{
    /// <summary>
    /// The views of a member's trays on PostgreSQL (template_tray_view), with the same fallbacks
    /// as its base: the member's own list, else the shared list, else the default list.
    /// </summary>
    public class TemplateTrayViewDataAdapterPostgreSql : TemplateTrayViewDataAdapter, ITemplateTrayViewDataAdapter
    {
        protected override void FillImplementation(TemplateTrayView persistibleObject, DataAccessContext context)
        {
            persistibleObject.TrayViews = GetTemplateTrayViews(persistibleObject.TrayId, persistibleObject.MemberId, false, context);
            // IsCustom reflects only the member's own list, set before the fallbacks below replace
            // TrayViews.
            persistibleObject.IsCustom = persistibleObject.TrayViews.Count > 0;
            // An empty member id already read the shared list in the first query, so it is not
            // read again.
            if (persistibleObject.TrayViews.Count == 0 && persistibleObject.MemberId != Guid.Empty)
                persistibleObject.TrayViews = GetTemplateTrayViews(persistibleObject.TrayId, Guid.Empty, false, context);
            // Last fallback: the is_default rows with an empty member id.
            if (persistibleObject.TrayViews.Count == 0)
                persistibleObject.TrayViews = GetTemplateTrayViews(persistibleObject.TrayId, Guid.Empty, true, context);
        }

        protected override void UpdateImplementation(TemplateTrayView persistibleObject, DataAccessContext context)
        {
            // Only the member's non-default rows are removed, so the default list stays. The
            // inserts below set no is_default.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_tray_view WHERE template_tray_id = @tray AND tenant_id = @tenant AND member_id = @member AND NOT is_default", context,
                DataAccessHelper.CreateParameter(context, "tray", persistibleObject.TrayId),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "member", persistibleObject.MemberId));
            // view_order is the list index, counting from 0, and ReadViews sorts by it.
            for (int i = 0; i < persistibleObject.TrayViews.Count; i++)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_tray_view (template_tray_id, member_id, template_id, view_order, tenant_id) VALUES (@tray, @member, @view, @order, @tenant)", context,
                    DataAccessHelper.CreateParameter(context, "tray", persistibleObject.TrayId),
                    DataAccessHelper.CreateParameter(context, "member", persistibleObject.MemberId),
                    DataAccessHelper.CreateParameter(context, "view", persistibleObject.TrayViews[i].Id),
                    DataAccessHelper.CreateParameter(context, "order", i),
                    DataAccessHelper.CreateParameter(context, "tenant", TenantId));
        }

        public new List<TemplateView> GetTemplateTrayViews(Guid trayId, Guid memberId, bool isDefault, DataAccessContext context)
        {
            return ReadViews("", trayId, memberId, isDefault, new List<IDataParameter>(), context);
        }

        /// <summary>
        /// The tray's views that restrict no permissions, or that allow one of the roles given.
        /// </summary>
        public new List<TemplateView> GetTemplateTrayViewsRestrictedByPermission(Guid trayId, Guid memberId, bool isDefault, List<Guid> userRoles, List<List<Guid>> substitutedRoles, DataAccessContext context)
        {
            var parameters = new List<IDataParameter>();
            // A role held both directly and through a substitution is listed once.
            IEnumerable<Guid> roles = userRoles.Concat(substitutedRoles.SelectMany(r => r)).Distinct();
            // Views with restrict_permissions off pass without any permission row.
            string condition = " AND (NOT v.restrict_permissions OR EXISTS (SELECT 1 FROM list_item_permission p WHERE p.object_type = 'View' AND p.object_id = v.id AND p.permission = 1 AND " +
                               ListItemPermissions.InList("p.role_id", roles, parameters, context) + "))";
            return ReadViews(condition, trayId, memberId, isDefault, parameters, context);
        }

        private List<TemplateView> ReadViews(string condition, Guid trayId, Guid memberId, bool isDefault, List<IDataParameter> parameters, DataAccessContext context)
        {
            // The method adds to the list it is given: the shared parameters go after any that the
            // condition added, so one array serves the whole query.
            parameters.Add(DataAccessHelper.CreateParameter(context, "tenant", TenantId));
            parameters.Add(DataAccessHelper.CreateParameter(context, "tray", trayId));
            parameters.Add(DataAccessHelper.CreateParameter(context, "member", memberId));
            parameters.Add(DataAccessHelper.CreateParameter(context, "default", isDefault));
            var ids = new List<Guid>();
            // The join on tenant_id and item_kind drops tray rows that point to another tenant's
            // item or to an item that is not a view.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT v.id FROM template_tray_view t JOIN template_list_item v ON v.id = t.template_id AND v.tenant_id = t.tenant_id AND v.item_kind = 'View' " +
                "WHERE t.tenant_id = @tenant AND t.template_tray_id = @tray AND t.member_id = @member AND t.is_default = @default" + condition + " ORDER BY t.view_order", context, parameters.ToArray()))
            {
                while (reader.Read())
                    ids.Add(reader.GetGuid(0));
            }
            var views = new TemplateViewDataAdapter { TenantId = TenantId };
            // Each view is filled by its own call, one per id, and keeps the tray order.
            return ids.Select(id =>
            {
                var view = new TemplateView { Id = id };
                views.Fill(view, context);
                return view;
            }).ToList();
        }
    }
}
