using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's KPI operations of the Backend API: the user's own KPIs (personal) and the
    /// package's, and their values through the KPI operation of each KPI type.
    /// </summary>
    public partial class KpiActions : FennorixActions
    {
        public KpiActions()
        {
        }

        public KpiActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// The user's own KPIs come first, then the package's KPIs that the user's permissions
        /// allow. Both reads use the same request, which includes inherited KPIs.
        /// </summary>
        public async Task<List<KpiModel>> GetAllKpis(Guid packageId, CancellationToken cancellationToken = default)
        {
            var request = new TemplateKpiRequestResponse { PackageId = packageId, IncludeInherited = true };
            var mine = await SessionManager.Connector.PutAsync<List<TemplateKpiMessage>>("GetMyTemplateKpis", request);
            var kpis = await SessionManager.Connector.PutAsync<List<TemplateKpiMessage>>("GetTemplateKpisRestrictedByPermissions", request);
            // IsPersonal is set by the list a KPI came from, not by the message. Order is kept:
            // personal KPIs first, then package KPIs.
            return mine.Select(k => ToModel(k, true)).Concat(kpis.Select(k => ToModel(k, false))).ToList();
        }

        public async Task<KpiModel> GetKpi(Guid kpiId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            // The personal flag picks the back-end operation and is copied onto the model. Later
            // updates and deletes of this model therefore go to the same side.
            return ToModel(await GetKpiMessage(kpiId, isPersonal), isPersonal);
        }

        public async Task<KpiModel> GetPackageKpiWithPermissions(Guid kpiId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            // Personal KPIs are read through the user's own operation, with no permissions read.
            var message = isPersonal ? await GetKpiMessage(kpiId, true)
                : await SessionManager.Connector.GetAsync<TemplateKpiMessage>("GetTemplateKpiWithPermissions", new { kpiId });
            return ToModel(message, isPersonal);
        }

        public Task<KpiMessage> GetKpiMessage(Guid kpiId, bool isPersonal)
        {
            // Personal KPIs are read through the user's own ("My") operation, and others through
            // the package's.
            return SessionManager.Connector.GetAsync<KpiMessage>(isPersonal ? "GetMyTemplateKpi" : "GetTemplateKpi", new { kpiId });
        }

        public Task<List<TemplateKpiMessage>> GetAllKpisToExport(Guid packageId)
        {
            // Unlike GetAllKpis, this reads the package's KPIs without the permission restriction
            // and without the user's own. Inherited KPIs are included.
            return SessionManager.Connector.PutAsync<List<TemplateKpiMessage>>("GetTemplateKpis",
                new TemplateKpiRequestResponse { PackageId = packageId, IncludeInherited = true });
        }

        public Task UpdateTemplateKpi(KpiModel kpi)
        {
            // IsPersonal picks the operation. The model is sent in message form, where a filter
            // with no conditions goes as null.
            return SessionManager.Connector.PostAsync<TemplateKpiRequestResponse>(kpi.IsPersonal ? "UpdateMyTemplateKpi" : "UpdateTemplateKpi", ToMessage(kpi));
        }

        public Task DeletePackageKpi(Guid kpiId, bool isPersonal)
        {
            return SessionManager.Connector.DeleteAsync(isPersonal ? "DeleteMyTemplateKpi" : "DeleteTemplateKpi", new { kpiId });
        }

        /// <summary>
        /// KPIs are posted one at a time in array order, and an empty array makes no calls. A
        /// failing post ends the loop, and the KPIs posted before it stay imported.
        /// </summary>
        public async Task ImportKpis(KpiMessage[] kpis)
        {
            foreach (var kpi in kpis)
                await SessionManager.Connector.PostAsync("ImportTemplateKpi", kpi);
        }

        /// <summary>
        /// The KPI's value, with the colour and name of the range it falls in.
        /// </summary>
        public async Task<KpiResponse> GetKpiData(KpiDataRequest request, CancellationToken cancellationToken = default)
        {
            // A KPI given in the request is used as it stands, and the read by id is skipped.
            var kpi = request.Kpi ?? await GetKpi(request.KpiId, request.IsPersonal, cancellationToken);
            // The formula and filter are sent in message form, so a filter with no top-level
            // conditions goes as null.
            var message = ToMessage(kpi);
            return await SessionManager.Connector.PostAsync<KpiResponse>(GetKpiOperation(kpi.KpiType), new KpiRequest
            {
                PackageId = kpi.PackageId,
                Formula = message.Formula,
                FilterExpression = message.FilterExpression,
                Decimals = kpi.Decimals
            });
        }

        /// <summary>
        /// The KPI operation of a KPI type: the list it reads (all, or the current items only, or
        /// the user's own), or the operation of a type of the new-KPI form.
        /// </summary>
        private static string GetKpiOperation(KpiType kpiType)
        {
            // Types listed here map to operation names that differ from the type name. Other types
            // fall to the default, which builds "Get" + the enum member's name + "Kpi".
            switch (kpiType)
            {
                case KpiType.TemplatesVersions: return "GetTemplateProductionVersionKpi";
                case KpiType.MyTemplatesVersions: return "GetMyTemplateProductionVersionKpi";
                case KpiType.CurrentTasks: return "GetCurrentFlowTaskKpi";
                case KpiType.Tasks: return "GetFlowTaskKpi";
                case KpiType.CurrentTasksTo: return "GetCurrentFlowTaskToKpi";
                case KpiType.TasksTo: return "GetFlowTaskToKpi";
                case KpiType.Notifications: return "GetFlowNotificationKpi";
                case KpiType.NotificationsTo: return "GetFlowNotificationToKpi";
                case KpiType.CurrentActions: return "GetCurrentFlowActionKpi";
                case KpiType.Actions: return "GetFlowActionKpi";
                case KpiType.CurrentActionsTo: return "GetCurrentFlowActionToKpi";
                case KpiType.ActionsTo: return "GetFlowActionToKpi";
                case KpiType.MyActions: return "GetMyFlowActionKpi";
                case KpiType.MyCurrentActions: return "GetMyCurrentFlowActionKpi";
                // MyTasks uses the same operation as MyCurrentTasks.
                case KpiType.MyTasks:
                case KpiType.MyCurrentTasks: return "GetMyCurrentFlowTaskKpi";
                case KpiType.MyFlows: return "GetMyFlowKpi";
                case KpiType.MyNotifications: return "GetMyFlowNotificationKpi";
                // Flows and All both use the flow operation.
                case KpiType.Flows:
                case KpiType.All: return "GetFlowKpi";
                // The types of the new-KPI form, each computed by the back end as its name says.
                default: return "Get" + kpiType + "Kpi";
            }
        }

        private static FormulaModel ToModel(FormulaMessage formula)
        {
            // A missing formula becomes a bare Count with no name or value. Missing sub-formula
            // lists become empty at every level.
            return formula == null ? new FormulaModel { Operation = KpiOperation.Count } : new FormulaModel
            {
                Name = formula.Name,
                Value = formula.Value,
                DataType = formula.DataTypeName,
                Operation = formula.Operation,
                SubFormulas = (formula.SubFormulas ?? new List<FormulaMessage>()).Select(ToModel).ToList()
            };
        }

        /// <summary>
        /// The inverse of ToModel(FormulaMessage). SubFormulas is read at every level, so it must
        /// be a list, possibly empty, never null.
        /// </summary>
        private static FormulaMessage ToMessage(FormulaModel formula)
        {
            return new FormulaMessage
            {
                Name = formula.Name,
                Value = formula.Value,
                DataTypeName = formula.DataType,
                Operation = formula.Operation,
                SubFormulas = formula.SubFormulas.Select(ToMessage).ToList()
            };
        }

        /// <summary>
        /// The message carries no personal flag, so the caller passes it from the operation that
        /// read the KPI. Null ranges become an empty list, and a null filter becomes an empty OR
        /// group.
        /// </summary>
        private static KpiModel ToModel(TemplateKpiMessage message, bool isPersonal)
        {
            return new KpiModel
            {
                Id = message.KpiId,
                PackageId = message.PackageId,
                KpiOwner = message.KpiOwner,
                Name = message.Name,
                Description = message.Description,
                IsPersonal = isPersonal,
                KpiType = message.KpiType,
                GraphicType = message.GraphicType,
                Decimals = message.Decimals,
                Formula = ToModel(message.Formula),
                Ranges = message.Ranges ?? new List<RangeMessage>(),
                FilterConditions = ModelToMessageHelper.ToFilterExpressionModel(message.FilterExpression)
            };
        }

        /// <summary>
        /// The personal flag is dropped, since the operation name carries it. A filter whose
        /// top-level Conditions list is empty is sent as null, so an empty group means no filter;
        /// that list must not be null.
        /// </summary>
        private static TemplateKpiMessage ToMessage(KpiModel kpi)
        {
            return new TemplateKpiMessage
            {
                KpiId = kpi.Id,
                PackageId = kpi.PackageId,
                KpiOwner = kpi.KpiOwner,
                Name = kpi.Name,
                Description = kpi.Description,
                KpiType = kpi.KpiType,
                GraphicType = kpi.GraphicType,
                Decimals = kpi.Decimals,
                Formula = ToMessage(kpi.Formula),
                Ranges = kpi.Ranges,
                FilterExpression = kpi.FilterConditions == null || kpi.FilterConditions.Conditions.Count == 0 ? null
                    : ModelToMessageHelper.FromFilterExpressionModel(kpi.FilterConditions)
            };
        }
    }
}
