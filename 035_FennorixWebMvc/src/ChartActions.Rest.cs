using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The chart reads of the public services (066), in the back end's messages.
    /// </summary>
    public partial class ChartActions
    {
        public Task<List<TemplateChartMessage>> GetPackageChartsRestrictedByPermissions(TemplateChartRequestResponse req)
        {
            // The restricted query goes as a PUT with the request in the body.
            return SessionManager.Connector.PutAsync<List<TemplateChartMessage>>("GetTemplateChartsRestrictedByPermissions", req);
        }

        public Task<TemplateChartMessage> GetPackageChart(Guid chartId)
        {
            // GetTemplateChart reads the package's chart; GetMyTemplateChart below reads the
            // user's own.
            return SessionManager.Connector.GetAsync<TemplateChartMessage>("GetTemplateChart", new { chartId });
        }

        public Task<TemplateChartMessage> GetMyPackageChart(Guid chartId)
        {
            return SessionManager.Connector.GetAsync<TemplateChartMessage>("GetMyTemplateChart", new { chartId });
        }

        public Task<TemplateChartMessage> GetPackageChartWithPermissions(Guid chartId)
        {
            return SessionManager.Connector.GetAsync<TemplateChartMessage>("GetTemplateChartWithPermissions", new { chartId });
        }

        /// <summary>
        /// The chart operation of the list the chart type draws.
        /// </summary>
        public Task<List<ChartResponse>> GetChart(ChartType chartType, ChartRequest request)
        {
            // Chart type picks the list and the list picks the operation, as GetChartData does.
            return SessionManager.Connector.PutAsync<List<ChartResponse>>(GetChartOperation(ListColumnHelper.GetListType(chartType)), request);
        }
    }
}
