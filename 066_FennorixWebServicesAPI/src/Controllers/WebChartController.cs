/*
 * Web API endpoints for package charts, chart data and user task-load statistics. Each action
 * builds business-layer actions bound to the current SessionManager, calls them, and converts the
 * results to API messages through Transformer or ExportHelper. Public and "My" endpoint pairs
 * differ only in which ChartActions lookup they use and in the view scope requested. Both
 * chart-data endpoints load the chart definition first and then share GetChartDataResponse, which
 * merges caller parameter values into the chart's filters, runs the query and flattens the rows
 * into items plus per-position dimension info.
 */
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Statistics;
using Fennorix.BusinessLayer.Models.Templates;
using Fennorix.BusinessLayer.Models.Users;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Export;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc;
using Fennorix.Web.ServicesAPI.Messages;
using Fennorix.Web.Services.Mvc;
using Qframework.Common;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Lists;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class WebChartController : FennorixApiController
    {
        /// <summary>
        /// A new ChartActions is built on every read of this property, so calls share nothing
        /// beyond the SessionManager passed in.
        /// </summary>
        protected Services.Mvc.ChartActions ChartActions
        {
            get
            {
                return new Services.Mvc.ChartActions(SessionManager);
            }
        }

        protected Services.Mvc.StatsActions StatsActions
        {
            get
            {
                return new Services.Mvc.StatsActions(SessionManager);
            }
        }

        [HttpGet]
        public Messages.UserTaskLoadResponse GetUserTaskLoad(Guid packageId, Guid userId)
        {
            // Task load is fetched per status for one user in one package, then mapped field by
            // field into a new API response by Transformer.
            BusinessLayer.Messages.Statistics.UserTaskLoadResponse response = this.StatsActions.GetUserTaskLoadByStatus(packageId, userId);
            Messages.UserTaskLoadResponse apiResponse = new Messages.UserTaskLoadResponse();
            Transformer.TransformItem(response, apiResponse);
            return apiResponse;
        }

        [HttpGet]
        public Messages.UserTaskLoadResponse[] GetMyManagedTaskLoad(Guid packageId)
        {
            // The list of business-layer responses is mapped into apiItems by Transformer and
            // returned as an array.
            List<BusinessLayer.Messages.Statistics.UserTaskLoadResponse> items = this.StatsActions.GetMyManagedTaskLoad(packageId);
            List<Messages.UserTaskLoadResponse> apiItems = new List<Messages.UserTaskLoadResponse>();
            Transformer.TransformItem(items, apiItems);
            return apiItems.ToArray();
        }

        [HttpGet]
        public async Task<ChartMessage[]> GetPackageCharts(Guid packageId)
        {
            // An empty packageId falls back to NewPackageRequest.RootPackageId, so omitting the id
            // asks for the root package; only public-scope charts are requested, and the result is
            // further limited by the caller's permissions.
            TemplateChartRequestResponse request = new TemplateChartRequestResponse
                                                   {
                                                       ChartScopeRestrictions = ViewScope.Public,
                                                       PackageId = packageId == Guid.Empty
                                                                   ? NewPackageRequest.RootPackageId
                                                                   : packageId,
                                                   };

            List<TemplateChartMessage> summary = await ChartActions.GetPackageChartsRestrictedByPermissions(request);
            
            var charts = new List<ChartMessage>();
            foreach (TemplateChartMessage msg in summary)
            {
                charts.Add(ExportHelper.Transform(msg));
            }
            return charts.ToArray();
        }

        [HttpGet]
        public ChartMessage[] GetMyPackageCharts(Guid packageId)
        {
            // Same root-package fallback as GetPackageCharts, but with private scope and the
            // synchronous GetMyPackageCharts lookup.
            TemplateChartRequestResponse request = new TemplateChartRequestResponse
                                                   {
                                                       ChartScopeRestrictions = ViewScope.Private,
                                                       PackageId = packageId == Guid.Empty
                                                                   ? NewPackageRequest.RootPackageId
                                                                   : packageId,
                                                   };

            List<TemplateChartMessage> summary = this.ChartActions.GetMyPackageCharts(request);

            var charts = new List<ChartMessage>();
            foreach (TemplateChartMessage msg in summary)
            {
                charts.Add(ExportHelper.Transform(msg));
            }
            return charts.ToArray();
        }

        [HttpGet]
        public async Task<ChartMessage> GetChart(Guid chartId)
        {
            // Looks the chart up through the public GetPackageChart path; GetMyChart differs only
            // in using GetMyPackageChart.
            TemplateChartMessage message = await ChartActions.GetPackageChart(chartId);
            ChartMessage chartMessage = ExportHelper.Transform(message);
            return chartMessage;
        }

        [HttpGet]
        public async Task<ChartMessage> GetMyChart(Guid chartId)
        {
            TemplateChartMessage message = await ChartActions.GetMyPackageChart(chartId);
            ChartMessage chartMessage = ExportHelper.Transform(message);
            return chartMessage;
        }

        [HttpPost]
        public async Task<ChartDataResponse> GetChartData(ChartDataRequest request)
        {
            if (request == null)
            {
                // A null request is rejected before any chart lookup or query is made.
                throw new ArgumentNullException("request");
            }

            TemplateChartMessage chart = await ChartActions.GetPackageChart(request.ChartId);

            ChartDataResponse response = await this.GetChartDataResponse(request, chart);

            return response;
        }

        [HttpPost]
        public async Task<ChartDataResponse> GetMyChartData(ChartDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The private-chart lookup is the only difference from GetChartData; both then build
            // the response the same way.
            TemplateChartMessage chart = await ChartActions.GetMyPackageChart(request.ChartId);

            ChartDataResponse response = await this.GetChartDataResponse(request, chart);

            return response;
        }

        /// <summary>
        /// Builds a ChartRequest from the stored chart definition and the caller's PackageId,
        /// appends one filter per matched parameter value, runs the query for the chart's type, and
        /// returns the rows together with one ChartDimensionInfo per dimension position.
        /// </summary>
        private async Task<ChartDataResponse> GetChartDataResponse(ChartDataRequest request, TemplateChartMessage chart)
        { 
            // Transform Chart Message
            ChartRequest chartRequest = new ChartRequest()
            {
                Aggregation = chart.Aggregation,
                Dimensions = chart.Dimensions.ConvertAll(x => (Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase)x),
                Filters = chart.FilterConditions,
                Measure = chart.Measure,
                PackageId = request.PackageId
            };

            // Include external filters.
            if (request.ParameterValues != null)
            {
                // Each incoming value is matched to a chart parameter condition by ParameterId, or
                // by ParameterName when the id is empty; null entries and values with no matching
                // condition are skipped without error.
                foreach (var parameter in request.ParameterValues)
                {
                    if (parameter != null)
                    {
                        ParameterCondition param = null;
                        if (parameter.ParameterId != Guid.Empty)
                        {
                            param = chart.ParameterConditions.Find(p => p.ParameterId == parameter.ParameterId);
                        }
                        else
                        {
                            param = chart.ParameterConditions.Find(p => p.ParameterName == parameter.ParameterName);
                        }

                        if (param != null)
                        {
                            // The new filter takes the condition's Id and Operator, so the caller
                            // supplies only the values; several values become one condition with a
                            // value list.
                            chartRequest.Filters.Add(new FilterCondition(param.Id, param.Operator, new List<string>(parameter.Values)));
                        }
                    }
                }
            }

            // Queried with the chart's stored type, so the same request can yield differently
            // shaped rows per chart type.
            var chartResponse = await ChartActions.GetChart(chart.ChartType, chartRequest);

            // Create Chart Data Response
            ChartDataResponse response = new ChartDataResponse();
            List<ChartDataItem> items = new List<ChartDataItem>();
            foreach (var item in chartResponse)
            {
                ChartDataItem chartItem = new ChartDataItem();
                // Rows without a measure leave MeasureValue unset.
                if (item.Measure != null)
                {
                    chartItem.MeasureValue = new ChartDataValue { Key = item.Measure.Key, Text = item.Measure.Text };
                }

                List<ChartDataValue> dimensionValues = new List<ChartDataValue>();

                foreach (var dimension in item.Dimensions)
                {
                    ChartDataValue dimensionValue = null;
                    if (dimension != null)
                    {
                        dimensionValue = new ChartDataValue { Key = dimension.Key, Text = dimension.Text };
                    }
                    // A null dimension cell is still added as null so each item's DimensionValues
                    // keeps the same positions as DimensionsInfo.
                    dimensionValues.Add(dimensionValue);
                }

                chartItem.DimensionValues = dimensionValues.ToArray();

                items.Add(chartItem);
            }

            response.Items = items.ToArray();

            // Get Dimension Info
            List<ChartDimensionInfo> infoList = new List<ChartDimensionInfo>();
            // For each position, the first row with a non-null cell supplies DataType and
            // SortByText (taken from RequiresDataDescription). Example: rows [null, B] then [A,
            // C]; row one fills slot 1, row two fills slot 0, every slot is set and the loop
            // stops. A position that is null in every row keeps a null entry; an empty result
            // gives an empty array.
            if (chartResponse.Count > 0)
            {
                foreach (var row in chartResponse)
                {
                    for (int i = 0; i < row.Dimensions.Count; i++)
                    {
                        // Each position keeps its slot; a null cell leaves it open for a later row.
                        while (infoList.Count <= i)
                        {
                            // Pads the list so index i exists, even when a later row has more
                            // dimensions than earlier ones.
                            infoList.Add(null);
                        }
                        if (row.Dimensions[i] != null && infoList[i] == null)
                        {
                            infoList[i] = new ChartDimensionInfo()
                            {
                                DataType = row.Dimensions[i].DataType,
                                SortByText = row.Dimensions[i].RequiresDataDescription
                            };
                        }
                    }

                    // Once every position has info, later rows are not read.
                    if (infoList.All(d => d != null))
                    {
                        break;
                    }
                }
            }

            response.DimensionsInfo = infoList.ToArray();

            return response;
        }
    }
}
