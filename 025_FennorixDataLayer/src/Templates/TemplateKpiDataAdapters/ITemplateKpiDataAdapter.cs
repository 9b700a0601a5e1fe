using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Views;

namespace Fennorix.DataLayer.Templates.TemplateKpiDataAdapters
{
    /// <summary>
    /// Defines the interface for template Kpi data adapters
    /// </summary>
    public interface ITemplateKpiDataAdapter : IDataAdapter<TemplateKpi>
    {
        /// <summary>
        /// Returns the templates kpis associated with the specified package, falling back to parents if constraints allow it
        /// </summary>
        List<TemplateKpi> GetKpis(PackageBase packageBase, TemplateKpiConstraints constraints, DataAccessContext context);

        /// <summary>
        /// Returns the templates kpis associated with the specified package, kpis that the role has permissions for
        /// </summary>
        List<TemplateKpi> GetKpisWithPermissionsForRole(SecurityRole role, DataAccessContext context);

        /// <summary>
        /// Returns the templates kpis associated with the specified package, restricted by permission
        /// </summary>
        List<TemplateKpi> GetKpisRestrictedByPermissions(PackageBase packageBase, TemplateKpiConstraints constraints, User user, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context);

        /// <summary>
        /// Returns true if a kpi with the same TenantId, PackageId, VersionLogId, NodeId and Name already exists
        /// </summary>
        bool Exists(TemplateKpi kpi, DataAccessContext context);

        /// <summary>
        /// Return true if the user is allowed to access a specific kpi.
        /// </summary>
        bool IsUserAllowedToAccessKpi(User user, TemplateKpi kpi, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context);

        /// <summary>
        /// Computes kpi data over flows for the given constraints. The members below follow a
        /// naming pattern: Current covers items still open, To covers items grouped by their
        /// addressee, and Task, Notification and Action name the item kind measured.
        /// </summary>
        KpiData GetFlowKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over tasks that are currently open.
        /// </summary>
        KpiData GetCurrentFlowTaskKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over all tasks matching the constraints.
        /// </summary>
        KpiData GetFlowTaskKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over currently open tasks, per addressee.
        /// </summary>
        KpiData GetCurrentFlowTaskToKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over tasks, per addressee.
        /// </summary>
        KpiData GetFlowTaskToKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over notifications.
        /// </summary>
        KpiData GetFlowNotificationKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over notifications, per addressee.
        /// </summary>
        KpiData GetFlowNotificationToKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over actions that are currently open.
        /// </summary>
        KpiData GetCurrentFlowActionKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over all actions matching the constraints.
        /// </summary>
        KpiData GetFlowActionKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over currently open actions, per addressee.
        /// </summary>
        KpiData GetCurrentFlowActionToKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over actions, per addressee.
        /// </summary>
        KpiData GetFlowActionToKpi(KpiConstraints kpiConstraints, DataAccessContext context);
        /// <summary>
        /// Kpi data over the production versions of templates.
        /// </summary>
        KpiData GetTemplateProductionVersionKpi(KpiConstraints kpiConstraints, DataAccessContext context);
    }
}
