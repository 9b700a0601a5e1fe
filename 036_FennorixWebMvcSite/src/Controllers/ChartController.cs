/*
 * Serves the chart pages and the JSON, import and export endpoints for charts, and hands all
 * loading, saving and deleting to ChartActions. Actions that accept a CancellationToken first
 * replace it with a linked token, then pass it down. JSON actions wrap their payload in a
 * JsonResultViewModel marked OK and are decorated with JsonErrorHandler for thrown exceptions. The
 * POST Edit action runs ValidateChart before any update; the validation helpers look up column
 * types through PackageActions. Export writes an XML array of ChartMessage, and Import reads that
 * same shape back.
 */
extern alias FennorixExport;

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Handlers;
using FennorixExport::Fennorix.Export;
using FennorixExport::Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.Json;
using Fennorix.Web.Mvc.Site.Properties;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class ChartController : FennorixController
    {
        // GET: Chart
        public async Task<ActionResult> Index(CancellationToken cancellationToken = default)
        {
            // Overwrites the incoming token with the one from
            // LinkCancellationAndDisconnectedToken, so the lookup below runs on that linked token
            // rather than on the caller's token alone.
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            // The list page always shows the charts of the root package, while GetAll lets the
            // caller choose the package.
            IEnumerable<SimpleChartModel> charts = await ChartActions.GetAllCustomCharts(PackageInfo.RootPackageId, cancellationToken);

            return View(charts);
        }

        public async Task<ActionResult> Display(Guid chartId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            ChartModel charts = await ChartActions.GetChart(chartId, isPersonal, cancellationToken);

            return View("CustomChart", charts);
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> Get(Guid chartId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            var template = await ChartActions.GetChart(chartId, isPersonal, cancellationToken);

            // Get uses SerializeObject but GetAll uses SerializeObjectWithoutCamel, so property
            // naming can differ between the two responses; clients must read each shape as it is.
            return Content(JsonHelper.SerializeObject(new JsonResultViewModel { Result = JsonResultType.OK, Data = template }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> GetAll(Guid packageId, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            IEnumerable<SimpleChartModel> templates = await ChartActions.GetAllCustomCharts(packageId, cancellationToken);

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = templates }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ActionResult> GetData(ChartDataRequest request, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            ChartDataModel chartDataModel = await ChartActions.GetChartData(request, cancellationToken: cancellationToken);
            // GetData serializes with SerializeObjectLowercase and passes no DateParseHandling
            // argument, unlike Get and GetAll.
            return Content(JsonHelper.SerializeObjectLowercase(new JsonResultViewModel { Result = JsonResultType.OK, Data = chartDataModel }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> GetFlowTrackingChartData(Guid flowId)
        {
            // This action takes no CancellationToken, so the flow tracking query is not tied to
            // the request's cancellation.
            ChartDataModel chartDataModel = await ChartActions.GetFlowTrackingChart(flowId);
            return Content(JsonHelper.SerializeObjectLowercase(new JsonResultViewModel { Result = JsonResultType.OK, Data = chartDataModel }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> GetFlowTrackingByStageChartData(Guid flowId)
        {
            ChartDataModel chartDataModel = await ChartActions.GetFlowTrackingByStageChart(flowId);
            return Content(JsonHelper.SerializeObjectLowercase(new JsonResultViewModel { Result = JsonResultType.OK, Data = chartDataModel }).ToString(), "application/json");
        }

        public ActionResult SelectPackageToNewChart()
        {
            // Reuses the shared package selection view from Settings and passes ItemType.Chart as
            // its model.
            return View("~/Views/Settings/SelectPackage.cshtml", ItemType.Chart);
        }

        public async Task<ActionResult> Edit(Guid chartId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            // Loads the chart through GetChartWithPermissions rather than GetChart, so the edit
            // form receives the permission data.
            ChartModel chart = await ChartActions.GetChartWithPermissions(chartId, isPersonal, cancellationToken);

            return View("Edit", chart);
        }

        public async Task<ActionResult> Copy(Guid chartId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            ChartModel chart = await ChartActions.GetChartWithPermissions(chartId, isPersonal, cancellationToken);
            // Blanking Id, Name and Description makes the form post an empty Id and no name;
            // saving the copy fails the name check in ValidateChart until the user enters a new
            // name.
            chart.Id = Guid.Empty;
            chart.Name = string.Empty;
            chart.Description = string.Empty;
            return View("Edit", chart);
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> Edit(ChartModel templateChart)
        {
            // ValidateChart reports each broken rule by throwing a FunctionalException, so its
            // message reaches the client through the error handler.
            if (await ValidateChart(templateChart))
            {
                // Runs only after every validation rule has passed.
                await ChartActions.UpdateTemplateChart(templateChart);

                return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK }, DateParseHandling.DateTime).ToString(), "application/json");
            }
            else
            {
                throw new FunctionalException(Resources.AnErrorOcurred);
            }
        }

        [JsonErrorHandler]
        [HttpDelete]
        public async Task<ContentResult> Delete(Guid chartId, bool isPersonal)
        {
            // Deletes a single chart; the POST Delete overload below handles a batch and reports a
            // result for each item.
            await ChartActions.DeletePackageChart(chartId, isPersonal);

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        private async Task<bool> ValidateChart(ChartModel templateChart)
        {
            // Pie and Funnel charts allow only one series; Scatter and Bubble add their own rules
            // for dimension types further down.
            bool isSingleSeries = templateChart.GraphicType == GraphicTypeModel.Pie || templateChart.GraphicType == GraphicTypeModel.Funnel;
            bool isScatter = templateChart.GraphicType == GraphicTypeModel.Scatter;
            bool isBubble = templateChart.GraphicType == GraphicTypeModel.Bubble;
            // The checks run in a fixed order, and the first one that fails throws, so the user
            // sees one message at a time.
            if (templateChart.Columns.Count == 0)
            {
                throw new FunctionalException(Resources.AtLeastOneColumnRequiredForTheChart);
            }

            if (string.IsNullOrEmpty(templateChart.Name))
            {
                throw new FunctionalException(Resources.NameRequiredError.Replace("{name}", Resources.Name));
            }

            // This null check must come before IsDecimalMeasure and
            // IsAggregationSupportedColumnType, because both read Measure.Id without checking it.
            if (templateChart.Measure == null || templateChart.Measure.Id == null)
            {
                throw new FunctionalException(Resources.YouMustSelectTheChartMeasure);
            }

            // A non-decimal measure is accepted only with Distinct aggregation; a text column with
            // Sum fails here.
            if (!await IsDecimalMeasure(templateChart))
            {
                throw new FunctionalException(Qframework.Web.Mvc.WebUtilities.GetTranslatedMessage("InvalidMeasureType"));
            }

            if (!await IsAggregationSupportedColumnType(templateChart))
            {
                AggregateFunction aggregateFunction = templateChart.Aggregation;
                // The aggregation enum name is looked up in the Qframework resources to put a
                // readable function name into the formatted message.
                throw new FunctionalException(string.Format(Qframework.Web.Mvc.WebUtilities.GetTranslatedMessage("UnsupportedAggregation"), Qframework.Common.Properties.Resources.ResourceManager.GetString(aggregateFunction.ToString())));
            }

            if (templateChart.Dimensions.Count == 0)
            {
                throw new FunctionalException(Resources.AtLeastOneDimensionRequiredForTheChart);
            }

            // Bubble charts need at least two dimensions, because the type check below reads
            // dimensions 0 and 1.
            if (isBubble && templateChart.Dimensions.Count < 2)
            {
                throw new FunctionalException(Resources.AtLeastTwoDimensionsRequiredForTheChart);
            }

            // For example, a Pie chart with two dimensions fails here, while a Pie chart with one
            // dimension passes.
            if (isSingleSeries && templateChart.Dimensions.Count > 1)
            {
                throw new FunctionalException(Resources.TooMuchDimensionsForThisChartType);
            }

            // The dimension count check above guarantees index 0 exists, so this tests the real
            // first dimension.
            if (isScatter && !await IsDecimalCategory(templateChart))
            {
                throw new FunctionalException(Qframework.Web.Mvc.WebUtilities.GetTranslatedMessage("InvalidScatterCategoryType"));
            }

            // Because of short-circuit evaluation, the second column lookup runs only when
            // dimension 0 is decimal.
            if (isBubble && (!await IsDecimalDimension(0, templateChart) || !await IsDecimalDimension(1, templateChart)))
            {
                throw new FunctionalException(Qframework.Web.Mvc.WebUtilities.GetTranslatedMessage("InvalidBubbleDimensionType"));
            }

            return true;
        }

        private async Task<bool> IsDecimalMeasure(ChartModel templateChart)
        {
            AggregateFunction aggregateFunction = templateChart.Aggregation;
            var chartSeriesAppearance = templateChart.Measure;
            DomainDataType domainDataType = await PackageActions.GetColumnType(new ListColumnInfo(chartSeriesAppearance.Id));

            // For example, Distinct on a text column gives true, Sum on a Decimal column gives
            // true, and Sum on a text column gives false.
            return aggregateFunction == AggregateFunction.Distinct || domainDataType == DomainDataType.Decimal;
        }

        private async Task<bool> IsAggregationSupportedColumnType(ChartModel templateChart)
        {
            AggregateFunction aggregateFunction = templateChart.Aggregation;
            var chartSeriesAppearance = templateChart.Measure;
            var columnInfo = new ListColumnInfo(chartSeriesAppearance.Id);
            // Maps the measure's domain data type to a parser value type, then asks
            // ListColumnHelper whether the column type, value type and aggregation form a
            // supported combination.
            Qframework.Common.TextParser.ValueType valueType = Fennorix.Common.ListColumnHelper.GetValueType(await PackageActions.GetColumnType(columnInfo));
            return Fennorix.Common.ListColumnHelper.IsAggregationSupportedColumnType(columnInfo.ColumnType, valueType, aggregateFunction);
        }

        private async Task<bool> IsDecimalCategory(ChartModel templateChart)
        {
            return await IsDecimalDimension(0, templateChart);
        }

        private async Task<bool> IsDecimalDimension(int index, ChartModel templateChart)
        {
            // An index past the end returns false instead of throwing; for example, index 1 with
            // one dimension gives false.
            if (index < templateChart.Dimensions.Count)
            {
                var chartSeriesAppearance = templateChart.Dimensions[index];
                var domainDataType = await PackageActions.GetColumnType(new ListColumnInfo(chartSeriesAppearance.Id));
                return domainDataType == DomainDataType.Decimal;
            }

            return false;
        }

        [HttpPost]
        public async Task<ActionResult> Import()
        {
            try
            {
                HttpRequestBase request = HttpContext.Request;

                // Checking files
                if (request.Files != null)
                {
                    // Only the first posted file is read. Any exception while reading or
                    // deserializing it reaches the outer catch and is reported as a file format
                    // error.
                    HttpPostedFileBase file = request.Files[0];
                    using (StreamReader streamReader = new StreamReader(file.InputStream))
                    {
                        // Reads the whole file into memory and expects the XML array of
                        // ChartMessage that ExportAll and ExportSelection produce.
                        ChartMessage[] templateCharts = SerializationUtility.XmlToObject<ChartMessage[]>(streamReader.ReadToEnd());
                        try
                        {
                            await ChartActions.ImportCharts(templateCharts);
                        }
                        catch (Exception e)
                        {
                            // Import failures show the exception's own message, which sets them
                            // apart from the generic format error in the outer catch.
                            TempData["TypeMsg"] = "error";
                            TempData["Msg"] = e.Message;
                            return Redirect(Url.Action("Index"));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception here is shown as the generic FileFormatError resource text, not as
                // the exception's own message.
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = Resources.FileFormatError;
                return Redirect(Url.Action("Index"));
            }

            // Every path redirects to Index and leaves TypeMsg and Msg in TempData, so the message
            // survives the redirect and is shown on the next page.
            TempData["TypeMsg"] = "success";
            TempData["Msg"] = Resources.ItemsImportedCorrectly;
            return Redirect(Url.Action("Index"));
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> Delete(List<ItemExportModel> items)
        {
            // Each chart is deleted separately, so one failure does not stop the rest. The outer
            // result is always OK, and errors are reported only in the per-item entries.
            var result = new List<JsonResultViewModel>();
            foreach (ItemExportModel chart in items)
            {
                try
                {
                    await ChartActions.DeletePackageChart(chart.Id, chart.IsPersonal);
                    result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = chart });
                }
                catch (FunctionalException ex)
                {
                    // The text of a FunctionalException is passed to the client, while any other
                    // exception is replaced by the generic AnErrorOcurred text.
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = chart, Message = ex.Message });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = chart, Message = Resources.AnErrorOcurred });
                }
            }
            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<FileResult> ExportAll()
        {
            // Collects the exportable charts of the root package as business-layer messages, then
            // converts each one to the export ChartMessage type through ExportHelper.Transform.
            IEnumerable<BusinessLayer.Messages.Templates.TemplateChartMessage> charMessages = await ChartActions.GetAllChartsToExport(PackageInfo.RootPackageId);
            var charts = new List<ChartMessage>();
            foreach (BusinessLayer.Messages.Templates.TemplateChartMessage template in charMessages)
            {
                charts.Add(ExportHelper.Transform(template));
            }
            // The XML is encoded as UTF-8 and offered as the ChartExport.xml download, which the
            // Import action can read back.
            byte[] bytes = Encoding.UTF8.GetBytes(SerializationUtility.ObjectToXmlString(charts.ToArray()));
            return File(bytes, "text/xml", "ChartExport.xml");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<FileResult> ExportSelection(List<ItemExportModel> itemExportModels)
        {
            var charts = new List<ChartMessage>();
            foreach (ItemExportModel model in itemExportModels)
            {
                // Personal charts are skipped; for example, a selection of three charts with one
                // personal chart exports two. Because of this filter, model.IsPersonal is always
                // false in the call below.
                if (!model.IsPersonal)
                {
                    charts.Add(await ChartActions.GetChartMessage(model.Id, model.IsPersonal));
                }
            }

            // Produces the same XML format and file name as ExportAll, so a partial export can
            // also be loaded by Import.
            byte[] bytes = Encoding.UTF8.GetBytes(SerializationUtility.ObjectToXmlString(charts.ToArray()));
            return File(bytes, "text/xml", "ChartExport.xml");
        }
    }
}
