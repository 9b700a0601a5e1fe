using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Statistics;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.BusinessLayer.Messages.Lists;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's chart operations of the Backend API: the user's own charts (personal) and the
    /// package's, their data through the chart operation of the list each chart draws, and a
    /// flow's tracking charts.
    /// </summary>
    public partial class ChartActions : FennorixActions
    {
        /// <summary>
        /// The message's chart type each graphic type of the form is stored as; a Funnel, which has none, is stored and read back as a clustered column.
        /// </summary>
        private static readonly Dictionary<GraphicTypeModel, GraphicChartType> GraphicTypes = new Dictionary<GraphicTypeModel, GraphicChartType>
        {
            { GraphicTypeModel.Bubble, GraphicChartType.Bubble }, { GraphicTypeModel.Doughnut, GraphicChartType.Doughnut2D },
            { GraphicTypeModel.OverlaidArea, GraphicChartType.MSArea }, { GraphicTypeModel.ClusteredBar, GraphicChartType.MSBar2D },
            { GraphicTypeModel.ClusteredColumn, GraphicChartType.MSColumn2D }, { GraphicTypeModel.Line, GraphicChartType.MSLine },
            { GraphicTypeModel.Pie, GraphicChartType.Pie2D }, { GraphicTypeModel.Scatter, GraphicChartType.Scatter },
            { GraphicTypeModel.StackedArea, GraphicChartType.StackedArea2D }, { GraphicTypeModel.StackedBar, GraphicChartType.StackedBar2D },
            { GraphicTypeModel.StackedColumn, GraphicChartType.StackedColumn2D }
        };

        public ChartActions()
        {
        }

        public ChartActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        public async Task<IEnumerable<SimpleChartModel>> GetAllCustomCharts(Guid packageId, CancellationToken cancellationToken = default)
        {
            var request = new TemplateChartRequestResponse { PackageId = packageId, IncludeInherited = true };
            // Personal charts come first, then the package's; both reads use the same request.
            var mine = await SessionManager.Connector.PutAsync<List<TemplateChartMessage>>("GetMyTemplateCharts", request);
            var package = await SessionManager.Connector.PutAsync<List<TemplateChartMessage>>("GetTemplateCharts", request);
            // IsPersonal records which read a chart came from; later reads, updates and deletes
            // use it to choose between the My operations and the package ones.
            return mine.Select(c => ToSimpleModel(c, true)).Concat(package.Select(c => ToSimpleModel(c, false))).ToList();
        }

        public async Task<ChartModel> GetChart(Guid chartId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            return ToModel(await GetChartMessage(chartId, isPersonal), isPersonal);
        }

        public async Task<ChartModel> GetChartWithPermissions(Guid chartId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            // Personal charts are read without permissions, through the plain personal read.
            var message = isPersonal ? await GetChartMessage(chartId, true)
                : await SessionManager.Connector.GetAsync<TemplateChartMessage>("GetTemplateChartWithPermissions", new { chartId });
            return ToModel(message, isPersonal);
        }

        public Task<ChartMessage> GetChartMessage(Guid chartId, bool isPersonal)
        {
            // The flag must match where the chart is kept, because it picks the operation.
            return SessionManager.Connector.GetAsync<ChartMessage>(isPersonal ? "GetMyTemplateChart" : "GetTemplateChart", new { chartId });
        }

        public Task<List<TemplateChartMessage>> GetAllChartsToExport(Guid packageId)
        {
            return SessionManager.Connector.PutAsync<List<TemplateChartMessage>>("GetTemplateCharts",
                new TemplateChartRequestResponse { PackageId = packageId, IncludeInherited = true });
        }

        public Task UpdateTemplateChart(ChartModel chart)
        {
            // IsPersonal on the model chooses between the user's update and the package's update.
            return SessionManager.Connector.PostAsync(chart.IsPersonal ? "UpdateMyTemplateChart" : "UpdateTemplateChart", ToMessage(chart));
        }

        public Task DeletePackageChart(Guid chartId, bool isPersonal)
        {
            return SessionManager.Connector.DeleteAsync(isPersonal ? "DeleteMyTemplateChart" : "DeleteTemplateChart", new { chartId });
        }

        public async Task ImportCharts(ChartMessage[] charts)
        {
            // Charts are imported one request at a time, in order; a failure stops the loop and
            // leaves the earlier charts imported.
            foreach (var chart in charts)
                await SessionManager.Connector.PostAsync("ImportTemplateChart", chart);
        }

        /// <summary>
        /// The chart's measure by its dimensions: one trace per value of the second dimension (one
        /// trace when there is none), the first dimension's values along X and the measure along Y.
        /// </summary>
        public async Task<ChartDataModel> GetChartData(ChartDataRequest request, CancellationToken cancellationToken = default)
        {
            // A chart given in the request is used as is, and the stored chart is then not read.
            var chart = request.Chart ?? await GetChart(request.ChartId, request.IsPersonal, cancellationToken);
            // A missing or empty filter is sent as null, not as an empty expression. Dimensions
            // keep the chart's order; the grouping below relies on index 0 and index 1.
            var chartRequest = new ChartRequest
            {
                PackageId = chart.PackageId,
                Aggregation = chart.Aggregation,
                Measure = chart.Measure,
                Dimensions = chart.Dimensions.Cast<ColumnDescriptionBase>().ToList(),
                FilterExpression = chart.FilterConditions != null && chart.FilterConditions.Conditions.Count > 0
                    ? ModelToMessageHelper.FromFilterExpressionModel(chart.FilterConditions) : null
            };
            // The chart type picks the list, and the list picks the chart operation.
            var responses = await SessionManager.Connector.PutAsync<List<ChartResponse>>(GetChartOperation(ListColumnHelper.GetListType(chart.ChartType)), chartRequest);

            var model = new ChartDataModel();
            // Pie and Doughnut draw as pie traces, Line and Scatter as scatter traces, and every
            // other type as bars.
            var type = chart.GraphicType == GraphicTypeModel.Pie || chart.GraphicType == GraphicTypeModel.Doughnut ? ChartTraceType.Pie
                : chart.GraphicType == GraphicTypeModel.Line || chart.GraphicType == GraphicTypeModel.Scatter ? ChartTraceType.Scatter : ChartTraceType.Bar;
            // Rows are grouped by the second dimension's text; with fewer than two dimensions all
            // rows share the measure name and form one trace. Example: dimensions Stage and Owner
            // with owners A and B give two traces, A and B, each with its stages along X.
            foreach (var series in responses.GroupBy(r => r.Dimensions.Count > 1 ? r.Dimensions[1].Text : chart.Measure.Name))
            {
                // X and Y are read from the same rows in the same order, so they stay paired; a
                // row without dimensions puts null on X.
                model.Data.Add(new ChartTrace
                {
                    Type = type,
                    Name = series.Key,
                    X = series.Select(r => (object)(r.Dimensions.Count > 0 ? r.Dimensions[0].Text : null)).ToList(),
                    Y = series.Select(r => (object)r.Measure.Text).ToList()
                });
            }
            return model;
        }

        public async Task<ChartDataModel> GetFlowTrackingChart(Guid flowId)
        {
            return ChartHelper.BuildStageChart(await SessionManager.Connector.PutAsync<StageTrackingResponse>("GetFlowTracking", new FlowRequest(flowId)));
        }

        public async Task<ChartDataModel> GetFlowTrackingByStageChart(Guid flowId)
        {
            return ChartHelper.BuildStagesChart(await SessionManager.Connector.PutAsync<List<StageTrackingResponse>>("GetFlowTrackingByStage", new FlowRequest(flowId)));
        }

        /// <summary>
        /// The chart operation of the list a chart draws.
        /// </summary>
        private static string GetChartOperation(ViewType listType)
        {
            // Every list type not named here uses GetFlowTaskToChart.
            switch (listType)
            {
                case ViewType.FlowsOverview:
                    return "GetTemplateProductionVersionChart";
                case ViewType.FlowsDashboard:
                    return "GetFlowChart";
                case ViewType.MyTasks:
                    return "GetMyCurrentFlowTaskChart";
                case ViewType.MyWork:
                    return "GetMyFlowNotificationChart";
                case ViewType.MyActions:
                    return "GetMyFlowActionChart";
                case ViewType.ActionsDashboard:
                    return "GetFlowActionToChart";
                default:
                    return "GetFlowTaskToChart";
            }
        }

        /// <summary>
        /// isPersonal comes from the caller's choice of read, not from the message.
        /// </summary>
        private static SimpleChartModel ToSimpleModel(TemplateChartMessage message, bool isPersonal)
        {
            return new SimpleChartModel
            {
                Id = message.ChartId, PackageId = message.PackageId, Name = message.Name, Description = message.Description,
                ChartType = message.ChartType, IsPersonal = isPersonal, ChartOwner = message.ChartOwner
            };
        }

        /// <summary>
        /// Lists missing from the message become empty lists, so these model lists are never null.
        /// </summary>
        private static ChartModel ToModel(TemplateChartMessage message, bool isPersonal)
        {
            // The reverse lookup takes the first key of a chart type, so each chart type must
            // appear only once in GraphicTypes. The nullable cast lets a miss be told apart from
            // the enum's first value; a miss reads back as ClusteredColumn, so a Funnel comes back
            // as ClusteredColumn.
            return new ChartModel
            {
                Id = message.ChartId,
                PackageId = message.PackageId,
                ChartOwner = message.ChartOwner,
                Name = message.Name,
                Description = message.Description,
                ChartType = message.ChartType,
                IsPersonal = isPersonal,
                Columns = (message.Columns ?? new List<ColumnAppearance>()).Select(c => new ColumnAppearanceModel(c.Id, c.Name, c.HorizontalAlign)).ToList(),
                SortConditions = message.SortConditions ?? new List<SortCondition>(),
                FilterConditions = ModelToMessageHelper.ToFilterExpressionModel(message.FilterExpression),
                ParameterConditions = message.ParameterConditions ?? new List<ParameterCondition>(),
                PageSize = message.PageSize,
                PageButtonCount = message.PageButtonCount,
                GraphicType = GraphicTypes.Where(t => t.Value == message.GraphicType).Select(t => (GraphicTypeModel?)t.Key).FirstOrDefault() ?? GraphicTypeModel.ClusteredColumn,
                Measure = message.Measure,
                Dimensions = message.Dimensions ?? new List<SeriesAppearance>(),
                Aggregation = message.Aggregation
            };
        }

        /// <summary>
        /// A graphic type with no entry, such as Funnel, is stored as MSColumn2D. A null filter is
        /// sent as null; unlike GetChartData, an empty filter is still converted.
        /// </summary>
        private static TemplateChartMessage ToMessage(ChartModel chart)
        {
            return new TemplateChartMessage
            {
                ChartId = chart.Id,
                PackageId = chart.PackageId,
                ChartOwner = chart.ChartOwner,
                Name = chart.Name,
                Description = chart.Description,
                ChartType = chart.ChartType,
                Columns = chart.Columns.Select(c => new ColumnAppearance(c.Id, c.Name) { HorizontalAlign = c.HorizontalAlign }).ToList(),
                SortConditions = chart.SortConditions,
                FilterExpression = chart.FilterConditions == null ? null : ModelToMessageHelper.FromFilterExpressionModel(chart.FilterConditions),
                ParameterConditions = chart.ParameterConditions,
                PageSize = chart.PageSize,
                PageButtonCount = chart.PageButtonCount,
                GraphicType = GraphicTypes.TryGetValue(chart.GraphicType, out GraphicChartType graphicType) ? graphicType : GraphicChartType.MSColumn2D,
                Measure = chart.Measure,
                Dimensions = chart.Dimensions,
                Aggregation = chart.Aggregation
            };
        }
    }
}
