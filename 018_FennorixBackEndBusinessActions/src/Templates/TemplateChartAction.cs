using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates.TemplateChartDataAdapters;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The chart definitions of packages and of the session user (the "My" charts).
    /// </summary>
    public class TemplateChartAction : ListItemAction<TemplateChart, TemplateChartDataAdapter>
    {
        public TemplateChartAction(Guid actionId) : base(actionId, Resources.NotAuthorizedToAccessChart)
        {
        }

        protected override TemplateChartDataAdapter Adapter
        {
            get { return DataAdapterFactory.Instance.GetTemplateChartDataAdapter(TenantId); }
        }

        public List<TemplateChartMessage> GetMyTemplateCharts(TemplateChartRequestResponse req)
        {
            // The session user's id as owner selects that user's charts, without any permission
            // filtering.
            return GetCharts(req, UserId, false);
        }

        public TemplateChartRequestResponse UpdateMyTemplateChart(TemplateChartMessage req)
        {
            // The ownership check uses the stored chart. After it, the request's owner is replaced
            // by the session user whatever was sent.
            CheckMine(req.ChartId);
            req.ChartOwner = UserId;
            return Save(req);
        }

        public void DeleteMyTemplateChartById(Guid chartId)
        {
            Drop(chartId, true);
        }

        public TemplateChartMessage GetMyTemplateChartById(Guid chartId)
        {
            return ToMessage(GetMine(chartId), false);
        }

        public TemplateChartRequestResponse UpdateTemplateChart(TemplateChartMessage req)
        {
            // An empty owner marks a package chart rather than a user's chart.
            req.ChartOwner = Guid.Empty;
            return Save(req);
        }

        public void DeleteTemplateChartById(Guid chartId)
        {
            Drop(chartId, false);
        }

        public bool ExistsTemplateChartById(Guid chartId)
        {
            return Exists(chartId);
        }

        public List<TemplateChartMessage> GetTemplateCharts(TemplateChartRequestResponse req)
        {
            return GetCharts(req, Guid.Empty, false);
        }

        public List<TemplateChartMessage> GetTemplateChartsRestrictedByPermissions(TemplateChartRequestResponse req)
        {
            // Filtered by the current user and the members that user substitutes for.
            return GetCharts(req, Guid.Empty, true);
        }

        public TemplateChartMessage GetTemplateChartById(Guid chartId)
        {
            return ToMessage(GetAllowed(chartId), false);
        }

        public TemplateChartMessage GetTemplateChartWithPermissionsById(Guid chartId)
        {
            return ToMessage(GetAllowed(chartId), true);
        }

        /// <summary>
        /// Stores a chart exported from another installation under its own id.
        /// </summary>
        public VoidResponse ImportTemplateChart(TemplateChartMessage req)
        {
            // Save keeps a non-empty ChartId, so the imported chart keeps its id. The owner is
            // cleared, so it becomes a package chart.
            req.ChartOwner = Guid.Empty;
            Save(req);
            return new VoidResponse();
        }

        private List<TemplateChartMessage> GetCharts(TemplateChartRequestResponse req, Guid owner, bool restricted)
        {
            var constraints = new TemplateChartConstraints
            {
                IncludeInherited = req.IncludeInherited,
                PackageList = new List<Guid>(),
                ChartOwner = owner,
                HighlightOnly = req.HighLightChart,
                ChartTypeRestrictions = req.ChartTypeRestrictions,
                ChartScopeRestriction = req.ChartScopeRestrictions
            };
            using (var context = new DataAccessContext())
            {
                var package = PackageOf(req.PackageId);
                List<TemplateChart> charts = restricted
                    ? Adapter.GetChartsRestrictedByPermissions(package, constraints, CurrentUser, SubstitutedMembers, context)
                    : Adapter.GetCharts(package, constraints, context);
                // List results never include permissions.
                return charts.Select(c => ToMessage(c, false)).ToList();
            }
        }

        private TemplateChartRequestResponse Save(TemplateChartMessage req)
        {
            // A new id is generated only for an empty one. The response returns the final id so
            // the caller learns it.
            if (req.ChartId == Guid.Empty)
                req.ChartId = Guid.NewGuid();
            using (var context = new DataAccessContext())
            {
                Adapter.Update(ToEntity(req), context);
            }
            return new TemplateChartRequestResponse { ChartId = req.ChartId, PackageId = req.PackageId, ChartOwner = req.ChartOwner };
        }

        private static TemplateChart ToEntity(TemplateChartMessage message)
        {
            return new TemplateChart
            {
                Id = message.ChartId,
                Container = message.PackageId == Guid.Empty ? null : new Package(message.PackageId),
                Owner = message.ChartOwner,
                Name = message.Name,
                Description = message.Description,
                Columns = ListMessageConverter.ToEntities(message.Columns),
                SortConditions = ListMessageConverter.ToEntities(message.SortConditions),
                FilterConditions = ListMessageConverter.ToEntities(message.FilterConditions),
                FilterExpression = ListMessageConverter.ToEntity(message.FilterExpression),
                ParameterConditions = ListMessageConverter.ToEntities(message.ParameterConditions),
                Measure = ListMessageConverter.ToEntity(message.Measure),
                Dimensions = message.Dimensions?.Select(ListMessageConverter.ToEntity).ToList(),
                Permissions = ListMessageConverter.ToEntities(message.Permissions),
                PageSize = message.PageSize,
                PageButtonCount = message.PageButtonCount,
                ChartType = message.ChartType,
                GraphicType = message.GraphicType,
                Aggregation = message.Aggregation,
                PerformRecursiveQuery = message.PerformRecursiveQuery,
                IsHighlightChart = message.IsHighlightChart,
                RestrictPermissions = message.RestrictPermissions
            };
        }

        private static TemplateChartMessage ToMessage(TemplateChart chart, bool withPermissions)
        {
            return new TemplateChartMessage
            {
                ChartId = chart.Id,
                PackageId = chart.Container == null ? Guid.Empty : chart.Container.Id,
                ChartOwner = chart.Owner,
                Name = chart.Name,
                Description = chart.Description,
                Columns = ListMessageConverter.ToMessages(chart.Columns),
                SortConditions = ListMessageConverter.ToMessages(chart.SortConditions),
                FilterConditions = ListMessageConverter.ToMessages(chart.FilterConditions),
                FilterExpression = ListMessageConverter.ToMessage(chart.FilterExpression),
                ParameterConditions = ListMessageConverter.ToMessages(chart.ParameterConditions),
                Measure = ListMessageConverter.ToMessage(chart.Measure),
                Dimensions = chart.Dimensions?.Select(ListMessageConverter.ToMessage).ToList(),
                Permissions = withPermissions ? ListMessageConverter.ToMessages(chart.Permissions) : null,
                PageSize = chart.PageSize,
                PageButtonCount = chart.PageButtonCount,
                ChartType = chart.ChartType,
                GraphicType = chart.GraphicType,
                Aggregation = chart.Aggregation,
                PerformRecursiveQuery = chart.PerformRecursiveQuery,
                IsHighlightChart = chart.IsHighlightChart,
                RestrictPermissions = chart.RestrictPermissions
            };
        }
    }
}
