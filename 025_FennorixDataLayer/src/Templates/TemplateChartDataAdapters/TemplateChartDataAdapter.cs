using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.Common;
using Fennorix.DataLayer.Lists;
using Fennorix.DataLayer.Templates.TemplateViewDataAdapters;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateChartDataAdapters
{
    /// <summary>
    /// The chart definitions of packages and users in portable SQL.
    /// </summary>
    public class TemplateChartDataAdapter : TemplateListItemDataAdapter<TemplateChart>, ITemplateChartDataAdapter
    {
        protected override string Kind { get { return "Chart"; } }

        protected override TemplateChart NewEntity()
        {
            return new TemplateChart();
        }

        protected override ListItemRow ToRow(TemplateChart entity)
        {
            return new ListItemRow
            {
                Id = entity.Id,
                PackageId = entity.Container == null ? Guid.Empty : entity.Container.Id,
                OwnerId = entity.Owner,
                Name = entity.Name,
                Description = entity.Description,
                ItemType = (int)entity.ChartType,
                IsHighlight = entity.IsHighlightChart,
                RestrictPermissions = entity.RestrictPermissions,
                Definition = SerializationUtility.ObjectToXmlString(entity),
                Permissions = entity.Permissions
            };
        }

        protected override void FromRow(TemplateChart entity, ListItemRow row)
        {
            ReadDefinition(entity, row);
            entity.Id = row.Id;
            entity.Container = row.PackageId == Guid.Empty ? null : new Package(row.PackageId);
            entity.Owner = row.OwnerId;
            entity.Name = row.Name;
            entity.Description = row.Description;
            entity.ChartType = (ChartType)row.ItemType;
            entity.IsHighlightChart = row.IsHighlight;
            entity.RestrictPermissions = row.RestrictPermissions;
            entity.Permissions = row.Permissions;
        }

        public List<TemplateChart> GetCharts(PackageBase packageBase, TemplateChartConstraints constraints, DataAccessContext context)
        {
            return GetItems(TemplateViewDataAdapter.PackageList(packageBase, constraints.PackageList), constraints.ChartOwner, constraints.HighlightOnly,
                constraints.ChartTypeRestrictions == null ? null : constraints.ChartTypeRestrictions.Select(t => (int)t), context);
        }

        public List<TemplateChart> GetChartsWithPermissionsForRole(SecurityRole role, DataAccessContext context)
        {
            return GetItemsWithPermissionsForRole(role.Id, context);
        }

        public List<TemplateChart> GetChartsRestrictedByPermissions(PackageBase packageBase, TemplateChartConstraints constraints, User user, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            return GetItemsRestrictedByPermissions(GetCharts(packageBase, constraints, context), user.Id, userSubstitutedMembers, context);
        }

        public bool IsUserAllowedToAccessChart(User user, TemplateChart chart, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            return IsUserAllowed(user.Id, ToRow(chart), userSubstitutedMembers, context);
        }
    }
}
