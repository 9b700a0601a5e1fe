using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Views;

namespace Fennorix.DataLayer.Templates.TemplateChartDataAdapters
{
    /// <summary>
    /// Defines the interface for template chart data adapters
    /// </summary>
    public interface ITemplateChartDataAdapter : IDataAdapter<TemplateChart>
    {
        /// <summary>
        /// Returns the templates charts associated with the specified package, falling back to parents if constraints allow it
        /// </summary>
        List<TemplateChart> GetCharts(PackageBase packageBase, TemplateChartConstraints constraints, DataAccessContext context);

        /// <summary>
        /// Returns the templates charts associated with the specified package, Charts that the role has permissions for
        /// </summary>
        List<TemplateChart> GetChartsWithPermissionsForRole(SecurityRole role, DataAccessContext context);

        /// <summary>
        /// Returns the templates charts associated with the specified package, restricted by permission
        /// </summary>
        List<TemplateChart> GetChartsRestrictedByPermissions(PackageBase packageBase, TemplateChartConstraints constraints, User user, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context);

        /// <summary>
        /// Returns true if a chart with the same TenantId, PackageId, VersionLogId, NodeId and Name already exists
        /// </summary>
        bool Exists(TemplateChart chart, DataAccessContext context);

        /// <summary>
        /// Return true if the user is allowed to access a specific chart.
        /// </summary>
        bool IsUserAllowedToAccessChart(User user, TemplateChart chart, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context);
    }
}
