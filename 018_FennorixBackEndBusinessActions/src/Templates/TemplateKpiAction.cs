using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Lists;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates.TemplateKpiDataAdapters;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The KPIs of packages and of the session user, and their values over the lists of a
    /// package. The "My" KPIs are the user's own; the "My" values count the user's own rows.
    /// </summary>
    public partial class TemplateKpiAction : ListItemAction<TemplateKpi, TemplateKpiDataAdapter>
    {
        public TemplateKpiAction(Guid actionId) : base(actionId, Resources.NotAuthorizedToAccessKpi)
        {
        }

        /// <summary>
        /// This getter calls the factory on every read, always for the session's tenant.
        /// </summary>
        protected override TemplateKpiDataAdapter Adapter
        {
            get { return DataAdapterFactory.Instance.GetTemplateKpiDataAdapter(TenantId); }
        }

        public List<TemplateKpiMessage> GetMyTemplateKpis(TemplateKpiRequestResponse req)
        {
            // Passing the session user as owner limits the list to that user's KPIs.
            return GetKpis(req, UserId, false);
        }

        public TemplateKpiMessage GetMyTemplateKpiById(Guid kpiId)
        {
            return ToMessage(GetMine(kpiId), false);
        }

        public TemplateKpiRequestResponse UpdateMyTemplateKpi(TemplateKpiMessage req)
        {
            // The check runs against the id the client sent, before the owner is overwritten on
            // the next line.
            CheckMine(req.KpiId);
            // Any owner the client sends is ignored, so a user can only store KPIs under their own
            // id.
            req.KpiOwner = UserId;
            return Save(req);
        }

        public void DeleteMyTemplateKpiById(Guid kpiId)
        {
            Drop(kpiId, true);
        }

        public KpiResponse GetMyTemplateProductionVersionKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetTemplateProductionVersionKpi(c, x));
        }

        public KpiResponse GetMyFlowKpi(KpiRequest req)
        {
            // The true flag puts the session user's id in the list constraints, so only the user's
            // own rows are counted.
            return GetValue(req, true, (a, c, x) => a.GetFlowKpi(c, x));
        }

        public KpiResponse GetMyFlowTaskKpi(KpiRequest req)
        {
            // This is the same adapter query as GetFlowTaskToKpi, counted over the user's own rows
            // only.
            return GetValue(req, true, (a, c, x) => a.GetFlowTaskToKpi(c, x));
        }

        public KpiResponse GetMyFlowActionKpi(KpiRequest req)
        {
            return GetValue(req, true, (a, c, x) => a.GetFlowActionToKpi(c, x));
        }

        public KpiResponse GetMyFlowNotificationKpi(KpiRequest req)
        {
            return GetValue(req, true, (a, c, x) => a.GetFlowNotificationToKpi(c, x));
        }

        public KpiResponse GetMyCurrentFlowTaskKpi(KpiRequest req)
        {
            return GetValue(req, true, (a, c, x) => a.GetCurrentFlowTaskToKpi(c, x));
        }

        public KpiResponse GetMyCurrentFlowActionKpi(KpiRequest req)
        {
            return GetValue(req, true, (a, c, x) => a.GetCurrentFlowActionToKpi(c, x));
        }

        public KpiResponse GetFlowKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetFlowKpi(c, x));
        }

        public KpiResponse GetCurrentFlowTaskKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetCurrentFlowTaskKpi(c, x));
        }

        public KpiResponse GetFlowTaskKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetFlowTaskKpi(c, x));
        }

        public KpiResponse GetCurrentFlowTaskToKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetCurrentFlowTaskToKpi(c, x));
        }

        public KpiResponse GetFlowTaskToKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetFlowTaskToKpi(c, x));
        }

        public KpiResponse GetFlowNotificationKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetFlowNotificationKpi(c, x));
        }

        public KpiResponse GetFlowNotificationToKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetFlowNotificationToKpi(c, x));
        }

        public KpiResponse GetCurrentFlowActionKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetCurrentFlowActionKpi(c, x));
        }

        public KpiResponse GetFlowActionKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetFlowActionKpi(c, x));
        }

        public KpiResponse GetCurrentFlowActionToKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetCurrentFlowActionToKpi(c, x));
        }

        public KpiResponse GetFlowActionToKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetFlowActionToKpi(c, x));
        }

        public KpiResponse GetTemplateProductionVersionKpi(KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetTemplateProductionVersionKpi(c, x));
        }

        public TemplateKpiRequestResponse UpdateTemplateKpi(TemplateKpiMessage req)
        {
            // Clearing the owner makes this a package KPI, whatever owner the client sent.
            req.KpiOwner = Guid.Empty;
            return Save(req);
        }

        public void DeleteTemplateKpiById(Guid kpiId)
        {
            Drop(kpiId, false);
        }

        public bool ExistsTemplateKpiById(Guid kpiId)
        {
            return Exists(kpiId);
        }

        public List<TemplateKpiMessage> GetTemplateKpis(TemplateKpiRequestResponse req)
        {
            // An empty owner selects package KPIs rather than any user's own KPIs.
            return GetKpis(req, Guid.Empty, false);
        }

        public List<TemplateKpiMessage> GetTemplateKpisRestrictedByPermissions(TemplateKpiRequestResponse req)
        {
            // Restricted lists are filtered against the current user and the members they
            // substitute.
            return GetKpis(req, Guid.Empty, true);
        }

        public TemplateKpiMessage GetTemplateKpiById(Guid kpiId)
        {
            return ToMessage(GetAllowed(kpiId), false);
        }

        public TemplateKpiMessage GetTemplateKpiWithPermissionsById(Guid kpiId)
        {
            // Only this lookup and its view counterpart return the permissions; every other path
            // leaves them null.
            return ToMessage(GetAllowed(kpiId), true);
        }

        /// <summary>
        /// Stores a KPI exported from another installation under its own id, in the package the
        /// message names.
        /// </summary>
        public VoidResponse ImportTemplateKpi(TemplateKpiMessage req)
        {
            // Save keeps a non-empty KpiId, so the imported KPI keeps its exported id and
            // overwrites a KPI stored under that id. The response Save builds is dropped.
            req.KpiOwner = Guid.Empty;
            Save(req);
            return new VoidResponse();
        }

        private List<TemplateKpiMessage> GetKpis(TemplateKpiRequestResponse req, Guid owner, bool restricted)
        {
            // The owner is either Guid.Empty for package KPIs or the session user for "My" KPIs.
            var constraints = new TemplateKpiConstraints
            {
                IncludeInherited = req.IncludeInherited,
                PackageList = new List<Guid>(),
                KpiOwner = owner,
                HighlightOnly = req.HighLightKpi,
                KpiTypeRestrictions = req.KpiTypeRestrictions,
                KpiScopeRestriction = req.KpiScopeRestrictions
            };
            using (var context = new DataAccessContext())
            {
                var package = PackageOf(req.PackageId);
                List<TemplateKpi> kpis = restricted
                    ? Adapter.GetKpisRestrictedByPermissions(package, constraints, CurrentUser, SubstitutedMembers, context)
                    : Adapter.GetKpis(package, constraints, context);
                // Lists never carry permissions.
                return kpis.Select(k => ToMessage(k, false)).ToList();
            }
        }

        private TemplateKpiRequestResponse Save(TemplateKpiMessage req)
        {
            // A negative Decimals is rejected before an id is assigned or anything is written.
            if (req.Decimals < 0)
                throw new FunctionalException(Resources.InvalidKpiDecimals);
            // A new id is generated only when the message has none. A non-empty id updates the KPI
            // stored under it.
            if (req.KpiId == Guid.Empty)
                req.KpiId = Guid.NewGuid();
            using (var context = new DataAccessContext())
            {
                Adapter.Update(ToEntity(req), context);
            }
            // The id is echoed back so the caller learns the id generated for a new KPI.
            return new TemplateKpiRequestResponse { KpiId = req.KpiId, PackageId = req.PackageId, KpiOwner = req.KpiOwner };
        }

        private KpiResponse GetValue(KpiRequest req, bool mine, Func<TemplateKpiDataAdapter, KpiConstraints, DataAccessContext, KpiData> compute)
        {
            // Math.Round throws for a negative digit count. Checking here raises the functional
            // error instead, before any query runs.
            if (req.Decimals < 0)
                throw new FunctionalException(Resources.InvalidKpiDecimals);
            var constraints = new KpiConstraints
            {
                Formula = ToEntity(req.Formula),
                ListConstraints = new PackageListConstraints
                {
                    PackageList = PackageList(req.PackageId),
                    UserId = mine ? UserId : Guid.Empty,
                    FilterConditions = ListMessageConverter.ToEntities(req.Filters) ?? new List<ListFilterCondition>(),
                    FilterExpression = ListMessageConverter.ToEntity(req.FilterExpression)
                }
            };
            using (var context = new DataAccessContext())
            {
                // Each public value method differs only in this query; they all share the same
                // constraints and rounding.
                KpiData data = compute(Adapter, constraints, context);
                // Math.Round sends midpoints to the even digit: 0.125 at 2 decimals gives 0.12,
                // and 12.3456 gives 12.35.
                return new KpiResponse { Value = Math.Round(data.Value, req.Decimals) };
            }
        }

        private static TemplateKpi ToEntity(TemplateKpiMessage message)
        {
            // An empty PackageId maps to a null Container. ToMessage maps a null Container back to
            // Guid.Empty, so the round trip keeps it.
            return new TemplateKpi
            {
                Id = message.KpiId,
                Container = message.PackageId == Guid.Empty ? null : new Package(message.PackageId),
                Owner = message.KpiOwner,
                Name = message.Name,
                Description = message.Description,
                FilterConditions = ListMessageConverter.ToEntities(message.FilterConditions),
                FilterExpression = ListMessageConverter.ToEntity(message.FilterExpression),
                ParameterConditions = ListMessageConverter.ToEntities(message.ParameterConditions),
                Formula = ToEntity(message.Formula),
                Ranges = message.Ranges?.Select(r => new TemplateKpiRange { Name = r.Name, Bottom = r.Bottom, Top = r.Top, Color = r.Color }).ToList(),
                Permissions = ListMessageConverter.ToEntities(message.Permissions),
                Decimals = message.Decimals,
                KpiType = message.KpiType,
                GraphicType = message.GraphicType,
                PerformRecursiveQuery = message.PerformRecursiveQuery,
                IsHighlightKpi = message.IsHighlightKpi,
                RestrictPermissions = message.RestrictPermissions
            };
        }

        private static TemplateKpiMessage ToMessage(TemplateKpi kpi, bool withPermissions)
        {
            return new TemplateKpiMessage
            {
                KpiId = kpi.Id,
                PackageId = kpi.Container == null ? Guid.Empty : kpi.Container.Id,
                KpiOwner = kpi.Owner,
                Name = kpi.Name,
                Description = kpi.Description,
                FilterConditions = ListMessageConverter.ToMessages(kpi.FilterConditions),
                FilterExpression = ListMessageConverter.ToMessage(kpi.FilterExpression),
                ParameterConditions = ListMessageConverter.ToMessages(kpi.ParameterConditions),
                Formula = ToMessage(kpi.Formula),
                Ranges = kpi.Ranges?.Select(r => new RangeMessage { Name = r.Name, Bottom = r.Bottom, Top = r.Top, Color = r.Color }).ToList(),
                Permissions = withPermissions ? ListMessageConverter.ToMessages(kpi.Permissions) : null,
                Decimals = kpi.Decimals,
                KpiType = kpi.KpiType,
                GraphicType = kpi.GraphicType,
                PerformRecursiveQuery = kpi.PerformRecursiveQuery,
                IsHighlightKpi = kpi.IsHighlightKpi,
                RestrictPermissions = kpi.RestrictPermissions
            };
        }

        private static TemplateKpiFormula ToEntity(FormulaMessage formula)
        {
            // Type.GetType returns null for a name it cannot resolve, and it needs an
            // assembly-qualified name for types outside the calling assembly and the core library.
            // A null or unknown DataTypeName therefore leaves DataType null instead of throwing.
            return formula == null ? null : new TemplateKpiFormula
            {
                Name = formula.Name,
                Value = formula.Value,
                DataType = formula.DataTypeName == null ? null : Type.GetType(formula.DataTypeName),
                Operation = formula.Operation,
                SubFormulas = formula.SubFormulas?.Select(ToEntity).ToList()
            };
        }

        private static FormulaMessage ToMessage(TemplateKpiFormula formula)
        {
            return formula == null ? null : new FormulaMessage
            {
                Name = formula.Name,
                Value = formula.Value,
                DataTypeName = formula.DataTypeName,
                Operation = formula.Operation,
                SubFormulas = formula.SubFormulas?.Select(ToMessage).ToList()
            };
        }
    }
}
