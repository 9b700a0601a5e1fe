using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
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
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates.TemplateKpiDataAdapters
{
    /// <summary>
    /// The KPIs of packages and users in portable SQL, and their values: the formula of a KPI
    /// becomes an SQL aggregate over the rows of the list it counts.
    /// </summary>
    public partial class TemplateKpiDataAdapter : TemplateListItemDataAdapter<TemplateKpi>, ITemplateKpiDataAdapter
    {
        protected override string Kind { get { return "Kpi"; } }

        protected override TemplateKpi NewEntity()
        {
            return new TemplateKpi();
        }

        protected override ListItemRow ToRow(TemplateKpi entity)
        {
            return new ListItemRow
            {
                Id = entity.Id,
                PackageId = entity.Container == null ? Guid.Empty : entity.Container.Id,
                OwnerId = entity.Owner,
                Name = entity.Name,
                Description = entity.Description,
                ItemType = (int)entity.KpiType,
                IsHighlight = entity.IsHighlightKpi,
                RestrictPermissions = entity.RestrictPermissions,
                Definition = SerializationUtility.ObjectToXmlString(entity),
                Permissions = entity.Permissions
            };
        }

        protected override void FromRow(TemplateKpi entity, ListItemRow row)
        {
            // The XML definition is read first so that the row's columns, set below, take
            // precedence over the same values inside it.
            ReadDefinition(entity, row);
            entity.Id = row.Id;
            // Guid.Empty in the row stands for a KPI without a container, mirroring ToRow.
            entity.Container = row.PackageId == Guid.Empty ? null : new Package(row.PackageId);
            entity.Owner = row.OwnerId;
            entity.Name = row.Name;
            entity.Description = row.Description;
            entity.KpiType = (KpiType)row.ItemType;
            entity.IsHighlightKpi = row.IsHighlight;
            entity.RestrictPermissions = row.RestrictPermissions;
            entity.Permissions = row.Permissions;
        }

        public List<TemplateKpi> GetKpis(PackageBase packageBase, TemplateKpiConstraints constraints, DataAccessContext context)
        {
            // A null type restriction is passed on as null, not as an empty list.
            return GetItems(TemplateViewDataAdapter.PackageList(packageBase, constraints.PackageList), constraints.IncludeInherited, constraints.KpiOwner, constraints.HighlightOnly,
                constraints.KpiTypeRestrictions == null ? null : constraints.KpiTypeRestrictions.Select(t => (int)t), context);
        }

        public List<TemplateKpi> GetKpisWithPermissionsForRole(SecurityRole role, DataAccessContext context)
        {
            return GetItemsWithPermissionsForRole(role.Id, context);
        }

        public List<TemplateKpi> GetKpisRestrictedByPermissions(PackageBase packageBase, TemplateKpiConstraints constraints, User user, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            // The constrained list is read first; permissions then filter it for the user and the
            // members they substitute.
            return GetItemsRestrictedByPermissions(GetKpis(packageBase, constraints, context), user.Id, userSubstitutedMembers, context);
        }

        public bool IsUserAllowedToAccessKpi(User user, TemplateKpi kpi, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            // The KPI is checked in its row form, with the same fields that ToRow stores.
            return IsUserAllowed(user.Id, ToRow(kpi), userSubstitutedMembers, context);
        }

        public KpiData GetFlowKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.Flows, kpiConstraints, false, context);
        }

        public KpiData GetCurrentFlowTaskKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.Steps("Task"), kpiConstraints, true, context);
        }

        public KpiData GetFlowTaskKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.Steps("Task"), kpiConstraints, false, context);
        }

        public KpiData GetCurrentFlowTaskToKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.StepsTo("Task"), kpiConstraints, true, context);
        }

        public KpiData GetFlowTaskToKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.StepsTo("Task"), kpiConstraints, false, context);
        }

        public KpiData GetFlowNotificationKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.Steps("Notification"), kpiConstraints, false, context);
        }

        public KpiData GetFlowNotificationToKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.StepsTo("Notification"), kpiConstraints, false, context);
        }

        public KpiData GetCurrentFlowActionKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.Actions, kpiConstraints, true, context);
        }

        public KpiData GetFlowActionKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.Actions, kpiConstraints, false, context);
        }

        public KpiData GetCurrentFlowActionToKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.ActionsTo, kpiConstraints, true, context);
        }

        public KpiData GetFlowActionToKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.ActionsTo, kpiConstraints, false, context);
        }

        public KpiData GetTemplateProductionVersionKpi(KpiConstraints kpiConstraints, DataAccessContext context)
        {
            return Compute(PackageListSource.TemplateVersions, kpiConstraints, false, context);
        }

        private KpiData Compute(PackageListSource source, KpiConstraints kpiConstraints, bool currentOnly, DataAccessContext context)
        {
            // This overwrites the caller's ListConstraints.CurrentOnly on every call, so a value
            // the caller set does not survive.
            kpiConstraints.ListConstraints.CurrentOnly = currentOnly;
            var lists = new PackageListDataAdapter { TenantId = TenantId };
            return new KpiData
            {
                Value = lists.GetAggregate(source, kpiConstraints.ListConstraints, (column, parameters) => ToSql(kpiConstraints.Formula, column, parameters, context), context)
            };
        }

        /// <summary>
        /// A formula as SQL: constants and columns, the aggregates of a sub-formula (a count
        /// without one counts the rows), and arithmetic between sub-formulas.
        /// </summary>
        private static string ToSql(TemplateKpiFormula formula, Func<string, string> column, List<IDataParameter> parameters, DataAccessContext context)
        {
            // With no formula, the KPI counts the rows of the list.
            if (formula == null)
                return "COUNT(*)";
            // Sub-formulas are built first, left to right, so constants get their parameter names
            // in that order. A null list counts as empty.
            List<string> subs = (formula.SubFormulas ?? new List<TemplateKpiFormula>()).Select(f => ToSql(f, column, parameters, context)).ToList();
            string first = subs.FirstOrDefault();
            switch (formula.Operation)
            {
                case KpiOperation.Constant:
                    // The name comes from the parameter count, so with an empty list the formula 1
                    // + 2 becomes "(@k0 + @k1)".
                    string name = "k" + parameters.Count;
                    // The invariant culture parses "1.5" the same on every server. A value that is
                    // not a number throws FormatException.
                    parameters.Add(DataAccessHelper.CreateParameter(context, name, decimal.Parse(formula.Value, CultureInfo.InvariantCulture)));
                    return "@" + name;
                case KpiOperation.SystemColumn:
                    return column(formula.Value);
                case KpiOperation.Count:
                    // COUNT(expr) skips NULLs, while COUNT(*) counts every row.
                    return first == null ? "COUNT(*)" : "COUNT(" + first + ")";
                case KpiOperation.Sum:
                    // COALESCE makes a sum over no rows 0 rather than NULL. MIN and MAX below stay
                    // NULL when there are no rows.
                    return "COALESCE(SUM(" + first + "), 0)";
                case KpiOperation.Average:
                    return "COALESCE(AVG(" + first + "), 0)";
                case KpiOperation.Minimum:
                    return "MIN(" + first + ")";
                case KpiOperation.Maximum:
                    return "MAX(" + first + ")";
                case KpiOperation.Addition:
                    // The parentheses keep nesting right: a product of (a + b) and c becomes "((a
                    // + b) * c)".
                    return "(" + string.Join(" + ", subs) + ")";
                case KpiOperation.Subtraction:
                    // Subtraction runs left to right: sub-formulas a, b, c give "(a - b - c)".
                    return "(" + string.Join(" - ", subs) + ")";
                case KpiOperation.Product:
                    return "(" + string.Join(" * ", subs) + ")";
                case KpiOperation.Division:
                    // The cast keeps fractions: counts of 3 and 4 give 0.75, not 0. NULLIF turns a
                    // zero divisor into NULL instead of a division error. Only the first two
                    // sub-formulas are used.
                    return "(CAST(" + first + " AS numeric) / NULLIF(" + subs.Skip(1).FirstOrDefault() + ", 0))";
                default:
                    throw new FunctionalException("KPI operation not supported on this database: " + formula.Operation);
            }
        }
    }
}
