/*
 * Builds Oracle SQL text for custom dashboards by string formatting, filtering by tenant, package
 * and security-list rows for the user and the members they substitute for, then runs it through
 * base-class helpers. The listing method wraps a package query, either own or inherited through
 * PackageVersions, in an outer EXISTS filter on View permission, while the access check asks
 * whether any matching security row exists.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.Common;
using Fennorix.DataLayer.Templates.CustomDashboardDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Oracle.Templates
{
    public class TemplateCustomDashboardDataAdapterOra : TemplateCustomDashboardDataAdapter
    {
        /// <summary>
        /// Returns the package's dashboards that the user or any substituted member may view,
        /// sorted by DisplayOrder.
        /// </summary>
        public override List<TemplateCustomDashboard> GetCustomDashboardsRestrictedByPermissions(PackageBase packageBase, User user, TemplateCustomDashboardConstraints constraints, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            var constraintQuery = BuildQueryConstraints(constraints);

            string query = "SELECT \"Id\", \"TenantId\", \"PackageId\", \"DisplayOrder\", \"Name\", Xml FROM" +
                           " (SELECT ";

            // With inheritance, dashboards come from parent packages of this child package;
            // PackageId is reported as the parent id and DisplayOrder comes from AppDashboardInfo,
            // null where no row matches.
            if (constraints.IncludeInherited)
            {
                query += string.Format(
                    "tcd.*, adi.\"DisplayOrder\", pv.ParentPackageId AS PackageId FROM Template_CustomDashboards tcd JOIN PackageVersions pv ON tcd.\"TenantId\" = pv.TenantId AND tcd.PackageId = pv.ParentPackageId LEFT JOIN AppDashboardInfo adi ON tcd.Id = adi.DashboardId WHERE pv.ChildPackageId = V'{0}' AND tcd.\"TenantId\" = {1}", packageBase.Id, TenantId) + " " + constraintQuery;
            }
            else
            {
                query += "* " + string.Format("FROM Template_CustomDashboards WHERE Template_CustomDashboards.\"TenantId\" = V'{0}' AND PackageId = V'{1}'{2}", TenantId, packageBase.Id, constraintQuery);
            }

            // The inner query is aliased tcd so the EXISTS clause can correlate on its Id.
            query += ") tcd WHERE EXISTS (SELECT 1 FROM \"SecurityLists\" WHERE ObjectType = V'Dashboard' AND ObjectId = tcd.\"Id\" AND (";

            // The user's own clause is always written first, so the OR chain is never empty; two
            // substitutes give three OR'ed clauses.
            query += string.Format("(MemberId = V'{0}' AND Operation = {1} AND TenantId = {2})", user.Id, (int)DashboardOperation.View, TenantId);

            foreach (var member in userSubstitutedMembers)
                query += " OR " + string.Format("(MemberId = V'{0}' AND Operation = {1} AND TenantId = {2})", member, (int)DashboardOperation.View, TenantId);

            query += ")) ORDER BY DisplayOrder";

            return GetFromQuery(query, context);
        }

        public override bool IsUserAllowedToAccessCustomDashboard(User user, TemplateCustomDashboard dashboard, DashboardOperation operation, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            var query = string.Format(
                "SELECT MAX(\"Operation\") FROM \"SecurityLists\" WHERE TenantId = {0} AND ObjectType = V'Dashboard' AND ObjectId = V'{1}' AND (", TenantId, dashboard.Id);


            query += string.Format("(MemberId = V'{0}' AND Operation = {1} AND TenantId = {2})", user.Id, (int)operation, TenantId);

            foreach (var member in userSubstitutedMembers)
            {
                query += " OR " + string.Format("(MemberId = V'{0}' AND Operation = {1} AND TenantId = {2})",
                    member, (int)operation, TenantId);
            }

            query += ")";
            // MAX over no matching rows yields null, read as DBNull, so the result is true only
            // when a row grants the requested operation.
            var result = DataAccessHelper.ExecuteScalar(query, context);
            return result != null && !(result is DBNull);
        }

    }
}
