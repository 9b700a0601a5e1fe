using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.CustomDashboardDataAdapters
{
    /// <summary>
    /// Defines the interface for custom dashboard data adapters
    /// </summary>
    public interface ITemplateCustomDashboardDataAdapter : IDataAdapter<TemplateCustomDashboard>
    {
        /// <summary>
        /// Returns the custom dashboards associated with the specified package, falling back to parents if constraints allow it
        /// </summary>
        List<TemplateCustomDashboard> GetCustomDashboards(PackageBase packageBase, TemplateCustomDashboardConstraints constraints, DataAccessContext context);
        /// <summary>
        /// Returns the custom dashboards associated with the specified package, falling back to parents if constraints allow it, restricted by permission
        /// </summary>
        List<TemplateCustomDashboard> GetCustomDashboardsRestrictedByPermissions(PackageBase packageBase, User user, TemplateCustomDashboardConstraints constraints, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context);
        /// <summary>
        /// Return true if the user is allowed perform a specific operation over a custom dashboard.
        /// </summary>
        bool IsUserAllowedToAccessCustomDashboard(User user, TemplateCustomDashboard dashboard, DashboardOperation operation, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context);
        /// <summary>
        /// Returns the custom dashboard with items associated with the specified custom dashboard
        /// </summary>
        TemplateCustomDashboard GetCustomDashboardWithItems(TemplateCustomDashboard dashboard, DataAccessContext context);

        /// <summary>
        /// Updates the dashboard items
        /// </summary>
        void UpdateCustomDashboardItems(TemplateCustomDashboard dashboard, DataAccessContext context);
    }
}
