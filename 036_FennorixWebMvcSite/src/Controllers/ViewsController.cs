/*
 * Serves the MVC endpoints for package views: listing, showing and editing saved views, returning
 * their row data as JSON or CSV, and importing and exporting them as XML. Page actions load a view
 * model through ViewActions, sometimes a fixed template view narrowed by flow, step or action
 * filters, and render it with the PackageView template. Every data request goes through GetList,
 * which builds a PackageListRequest with GetListRequest and FillListRequest, fetches rows with
 * PackageActions.GetPackageList and turns each DataRow into a dictionary keyed by column id.
 * Search text becomes a full-text filter first and is combined with any client filter before the
 * list call.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Export;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Client.GraphicalObjects;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Helpers;
using Fennorix.Web.Mvc.Site.MessagesToModel;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common.Exceptions;
using Qframework.Web.Authentication;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.ExpressionTree;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Fennorix.Web.Mvc.Site.Properties;
using Qframework.Common;
using Fennorix.Common;
using System.IO;
using Fennorix.BusinessLayer.SecurityActions;
using Fennorix.Web.Mvc.Models.GraphicalObjects;
using Qframework.Web.Mvc.Helpers;
using Fennorix.Web.Mvc.Activities;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class ViewsController : FennorixController
    {
        /// <summary>
        /// Lists the views under the root package and renders them with the PackageViews template
        /// rather than a view named after this action.
        /// </summary>
        public async Task<ActionResult> All()
        {
            var views = await ViewActions.GetAllViews(PackageInfo.RootPackageId);

            return View("PackageViews", views);
        }

        public async Task<ActionResult> SystemViews()
        {
            var views = await ViewActions.GetSystemViews();

            return View(views);
        }

        /// <summary>
        /// The (viewId, isPersonal) pair is passed together to each ViewActions lookup in this
        /// controller.
        /// </summary>
        public async Task<ActionResult> ShowView(Guid viewId, bool isPersonal)
        {
            var view = await ViewActions.GetView(viewId, isPersonal);

            return View("PackageView", view);
        }

        /// <summary>
        /// Replaces the template's whole filter expression with a single FlowId equals condition,
        /// so any filters stored on the template are dropped. Name and description are overwritten
        /// only on the loaded model, which is rendered here and not saved.
        /// </summary>
        public async Task<ActionResult> ShowActiveTasks(Guid flowId, bool? useEmptyLayout)
        {
            // traigo la plantilla de tareas activas
            var templateView = await ViewActions.GetView(new Guid("00000000-0000-0000-0000-000000000003"), false);

            // creo el filtro por instancia 
            var filter = new FilterConditionModel
            {
                IdField = ListColumnType.FlowId.ToString(),
                Operator = Qframework.Common.ListFilterOperator.Equals
            };
            filter.Values.Add(flowId.ToString());
            var filters = new List<FilterNodeModel> { filter };
            // creo el filtro final y lo envío 
            templateView.FilterConditions = new FilterExpressionModel { Conditions = filters, Operator = FilterOperator.And };
            templateView.Name = Resources.FlowActiveTasks;
            templateView.Description = String.Empty;

            FlowModel flow = await FlowActions.GetFlowInfoAsync(flowId);
            // The title carries the flow's correlative number; a correlative of 42 gives the
            // resource text followed by " (ID 42)".
            ViewBag.Title = Resources.FlowActiveTasks + " (ID " + flow.FlowCorrelativeId.Value + ")";

            // Links are built when DisplayLinks is absent or parses as true; a query string of
            // DisplayLinks=false suppresses them.
            if (Request.QueryString["DisplayLinks"] == null || bool.Parse(Request.QueryString["DisplayLinks"]))
            {
                ViewBag.Links = ModelHelper.GetPageLinks("ActiveTasks", flow.FlowId, Guid.Empty, flow.VersionId, this.Url);
            }

            return View("PackageView", templateView);
        }

        /// <summary>
        /// Unlike ShowActiveTasks, the three conditions are appended to the template's existing
        /// conditions and use the template's stored operator. The cast throws InvalidCastException
        /// if GetView returns a model of another type for this id.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> ActionView(Guid flowId, Guid flowStepId, Guid flowStepActionId)
        {
            // traigo la plantilla de Action
            var templateView = (ActionViewModel) await ViewActions.GetView(new Guid("873d190c-57e1-4289-9013-64a5fac87c1f"), false);

            // creo el filtro por instancia
            var filter = new FilterConditionModel
            {
                IdField = ListColumnType.FlowId.ToString(),
                Operator = Qframework.Common.ListFilterOperator.Equals
            };
            filter.Values.Add(flowId.ToString());
            templateView.FilterConditions.Conditions.Add(filter);

            //creo el filtro por paso
            filter = new FilterConditionModel
            {
                IdField = ListColumnType.FlowStepId.ToString(),
                Operator = Qframework.Common.ListFilterOperator.Equals
            };
            filter.Values.Add(flowStepId.ToString());
            templateView.FilterConditions.Conditions.Add(filter);

            // creo el filtro por acción 
            filter = new FilterConditionModel
            {
                IdField = ListColumnType.FlowStepActionId.ToString(),
                Operator = Qframework.Common.ListFilterOperator.Equals
            };
            filter.Values.Add(flowStepActionId.ToString());
            templateView.FilterConditions.Conditions.Add(filter);

            return View("PackageView", templateView);
        }

        [HttpGet]
        public async Task<ActionResult> NotificationView(Guid flowId, Guid flowStepId)
        {
            // traigo la plantilla de notificaciones
            var templateView = (NotificationViewModel)await ViewActions.GetView(new Guid("8fdd08ee-4962-49d0-970d-987d0e35540b"), false);

            // Set to And before appending, so the flow and step conditions must both hold together
            // with whatever conditions the template already has.
            templateView.FilterConditions.Operator = FilterOperator.And;
            // creo el filtro por instancia
            var filter = new FilterConditionModel
            {
                IdField = ListColumnType.FlowId.ToString(),
                Operator = Qframework.Common.ListFilterOperator.Equals
            };
            filter.Values.Add(flowId.ToString());
            templateView.FilterConditions.Conditions.Add(filter);

            //creo el filtro por paso
            filter = new FilterConditionModel
            {
                IdField = ListColumnType.FlowStepId.ToString(),
                Operator = Qframework.Common.ListFilterOperator.Equals
            };
            filter.Values.Add(flowStepId.ToString());
            templateView.FilterConditions.Conditions.Add(filter);

            return View("PackageView", templateView);
        }

        /// <summary>
        /// Wraps the view in a JsonResultViewModel with Result OK; exceptions propagate to the
        /// JsonErrorHandler filter.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> Get(Guid viewId, bool isPersonal)
        {
            var view = await ViewActions.GetView(viewId, isPersonal);

            return Content(JsonHelper.SerializeObject(new ViewModels.JsonResultViewModel() { Result = ViewModels.JsonResultType.OK, Data = view }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Uses the dashboard list of views for the given package and the WithoutCamel serializer,
        /// unlike Get.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> GetAll(Guid packageId)
        {
            var views = await ViewActions.GetAllViewsForDashboards(packageId);

            return Content(JsonHelper.SerializeObjectWithoutCamel(new ViewModels.JsonResultViewModel() { Result = ViewModels.JsonResultType.OK, Data = views }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> GetViewData( ListRequestViewModel request)
        {

            ViewModel templateView;
            // si viene desde la edición, cargo la vista mediante la expressionModel
            if (request.ExpressionModel != null)
            {
                templateView = request.ExpressionModel;
            }
            else // si vienen es por la grilla, busco en la BD la view
                {
                templateView = await ViewActions.GetView(request.ViewId, request.IsPersonal);
            }

            // Filters are built in this order: the search text first, then the client
            // FilterConditions combined on top of it. GetListRequest later merges the result with
            // the view's own stored filters.
            FilterExpressionModel expressionFilter = null;
            if (!String.IsNullOrEmpty(request.Search))
            {
                expressionFilter = await ModelHelper.CreateExpressionFullText(templateView.Columns, request.Search);

                // si no tengo columnas con fulltext, no devuelvo nada
                if (expressionFilter.Conditions.Count == 0)
                {
                    // Returns an empty table instead of falling back to an unfiltered list, so a
                    // search that no column can match never shows every row.
                    return Content(JsonHelper.SerializeObjectWithoutCamelAndEscape(TableDataListResult.EmptyResult()).ToString(), "application/json");
                }
            }

            if (request.FilterConditions != null)
            {
                // When both are present, the client filter is the receiver and the search
                // expression is combined into it; when only one is present, that one is used
                // alone.
                expressionFilter = expressionFilter == null ? request.FilterConditions : request.FilterConditions.CombineFilterExpression( expressionFilter);}

            // Queries the view's own PackageId, whereas both CSV endpoints query the root package
            // id.
            var list = await GetList(templateView.PackageId, templateView, request.Sort, request.Order, request.Offset, request.Limit, expressionFilter);

            return Content(JsonHelper.SerializeObjectWithoutCamelAndEscape(list).ToString(), "application/json");
        }

        /// <summary>
        /// This GET variant takes no client filter conditions and no expression model. It supports
        /// only search, paging, sorting and the Invariant flag, and shares its logic with
        /// GetMyLatestTasks through GetViewDataResult.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetViewData( ListSimpleRequest request)
        {

            // si envían sólo la vista, la traigo y pido la data

            var result = await GetViewDataResult(request);

            return Content(JsonHelper.SerializeObjectWithoutCamelAndEscape(result).ToString(), "application/json");
        }

        /// <summary>
        /// Applies the same search short-circuit as the POST action but returns the result object,
        /// so callers can post-process the rows before serialising.
        /// </summary>
        private async Task<ViewModels.TableDataListResult> GetViewDataResult(ListSimpleRequest request)
        {
            var templateView = await ViewActions.GetView(request.ViewId, request.IsPersonal);

            FilterExpressionModel expressionFilter = null;
            if (!String.IsNullOrEmpty(request.Search))
            {
                expressionFilter = await ModelHelper.CreateExpressionFullText(templateView.Columns, request.Search);

                // si no tengo columnas con fulltext, no devuelvo nada
                if (expressionFilter.Conditions.Count == 0)
                {
                    return TableDataListResult.EmptyResult();
                }
            }

            // Only this path forwards request.Invariant into the list request; every other caller
            // of GetList leaves it false.
            return await GetList(templateView.PackageId, templateView, request.Sort, request.Order, request.Offset, request.Limit, expressionFilter, request.Invariant);
        }



        /// <summary>
        /// Exports a stored view as CSV. Paging and sorting arrive as optional strings.
        /// </summary>
        [HttpGet]
        public async Task<FileResult> GetViewDataFile(Guid viewId, bool isPersonal, string sort, string order, string offset, string limit, string search)
        {
            // si envían sólo la vista, la traigo y pido la data

            var templateView = await ViewActions.GetView(viewId, isPersonal);

            FilterExpressionModel expressionFilter = null;
            if (!String.IsNullOrEmpty(search))
            {
                expressionFilter = await ModelHelper.CreateExpressionFullText(templateView.Columns, search);

                // si no tengo columnas con fulltext, no devuelvo nada
                if (expressionFilter.Conditions.Count == 0)
                {
                    // Even the empty case writes the header line, because ListDataToCSV always
                    // emits the column line first.
                    return new FileContentResult(ListDataToCSV(templateView, TableDataListResult.EmptyResult().Rows), "csv");
                }
            }

            // A missing offset starts at row 0 and a missing limit becomes int.MaxValue, so with
            // neither the request asks for page 1 of one huge page, that is, all rows. Non-numeric
            // text makes int.Parse throw FormatException.
            int intOffset = String.IsNullOrEmpty(offset) ? 0 : int.Parse(offset);
            int intLimit = String.IsNullOrEmpty(limit) ? int.MaxValue : int.Parse(limit);

            // Uses the root package id rather than templateView.PackageId.
            var result = await GetList(CommonsHelper.GetRootPackageId(), templateView, sort, order, intOffset, intLimit, expressionFilter);
            return new FileContentResult(ListDataToCSV(templateView, result.Rows), "csv");
        }

        /// <summary>
        /// This POST variant exports what the grid currently holds. expressionModel carries an
        /// unsaved view as JSON and filters carries the client filter expression; both are
        /// deserialised with type names resolved through ApplicationTypesBinder.
        /// </summary>
        [HttpPost]
        public async Task<FileResult> GetViewDataFile(Guid viewId, bool isPersonal, string sort, string order, string offset, string limit, string search, string expressionModel, string filters)
        {
            ViewModel templateView;
            if (!String.IsNullOrEmpty(expressionModel))
            {
                templateView = (ViewModel)JsonConvert.DeserializeObject(expressionModel, typeof(ViewModel), new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto, SerializationBinder = new ApplicationTypesBinder() });
            }
            else
            {
                templateView = await ViewActions.GetView(viewId, isPersonal);
            }

            FilterExpressionModel expressionFilter = null;
            if (!String.IsNullOrEmpty(search))
            {
                expressionFilter = await ModelHelper.CreateExpressionFullText(templateView.Columns, search);

                // si no tengo columnas con fulltext, no devuelvo nada
                if (expressionFilter.Conditions.Count == 0)
                {
                    return new FileContentResult(ListDataToCSV(templateView, TableDataListResult.EmptyResult().Rows), "csv");
                }
            }

            if (!String.IsNullOrEmpty(filters))
            {
                var filterExpressions = (FilterExpressionModel)JsonConvert.DeserializeObject(filters, typeof(FilterExpressionModel), new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto, SerializationBinder = new ApplicationTypesBinder() });
                // Uses the same combination order as GetViewData: the client filters receive the
                // search expression.
                expressionFilter = expressionFilter == null ? filterExpressions : filterExpressions.CombineFilterExpression( expressionFilter);
            }

            int intOffset = String.IsNullOrEmpty(offset) ? 0 : int.Parse(offset);
            int intLimit = String.IsNullOrEmpty(limit) ? int.MaxValue : int.Parse(limit);

            var result = await GetList(CommonsHelper.GetRootPackageId(), templateView, sort, order, intOffset, intLimit, expressionFilter);

            return new FileContentResult(ListDataToCSV(templateView, result.Rows), "csv");
        }

        /// <summary>
        /// The header joins the view's columns with commas, each written as its ToString text. Each
        /// row line joins the dictionary's values in enumeration order, and a row can carry more
        /// values than the header when GetList added extra ColumnsId keys.
        /// </summary>
        private static byte[] ListDataToCSV(ViewModel model, List<Dictionary<string, object>> resultList)
        {
            var builder = new StringBuilder();
            builder.AppendLine(String.Join(",", model.Columns));

            foreach (var item in resultList)
            {
                builder.AppendLine(String.Join(",", item.Values));
            }

            // The builder is copied into a char array and encoded as UTF-8. Encoding.GetBytes
            // writes no byte-order mark.
            char[] charArray = new char[builder.Length];
            builder.CopyTo(0, charArray, 0, builder.Length);

            return Encoding.UTF8.GetBytes(charArray);            
        }


        /// <summary>
        /// Builds the request, calls PackageActions.GetPackageList for the view's ListType and
        /// converts each DataRow into a dictionary keyed by column id. A null view throws with the
        /// InvalidListRequest message.
        /// </summary>
        private async Task< TableDataListResult> GetList(Guid packageId, ViewModel view, string orderBy, string order, int offset, int limit, FilterExpressionModel expressionFilter = null, bool invariant=false)
        {
            if (view != null)
            {
                var req = GetListRequest(packageId, view, offset, limit, orderBy, order, expressionFilter, invariant);

                var resp = await PackageActions.GetPackageList(view.ListType, req);

                List<Dictionary<string,object>> rows = new List<Dictionary<string, object>>();
                foreach (System.Data.DataRow r in resp.ListData.Rows)
                {
                    Dictionary<string, object> row = new Dictionary<string,object>();
                    foreach (var col in view.Columns)
                    {
                        // Field<object> turns DBNull into null. A column id missing from the
                        // returned table makes the DataRow indexer throw ArgumentException.
                        row.Add(col.Id, r.Field<object>(col.Id));
                    }
                    // Ids in ColumnsId that repeat ids from Columns are skipped, so Add never
                    // receives an id already taken by a view column.
                    foreach (var key in view.ColumnsId)
                    {
                        if (!row.Keys.Contains(key))
                        {
                            row.Add(key, r.Field<object>(key));
                        }
                    }
                    rows.Add(row);
                }

                // Total is the record count reported by the list call, not rows.Count, so the grid
                // can page past this slice.
                return new TableDataListResult()
                {
                    Total = resp.RecordsCount,
                    Rows = rows,
                    Result = JsonResultType.OK
                };
            }

            throw new System.Exception(Resources.InvalidListRequest);
        }

        /// <summary>
        /// FillListRequest first sets paging, columns, the view filter and sorting. This method
        /// then reapplies the view filter, combines the caller's extra filter into it and appends
        /// any stored view sort conditions not yet present. As a result, an explicit orderBy comes
        /// first and the view's own sorts follow it.
        /// </summary>
        public static PackageListRequest GetListRequest(Guid packageId, ViewModel view, int offset, int limit, string orderBy, string order, FilterExpressionModel expressionFilter = null, bool invariant = false)
        {
            var req = new PackageListRequest(packageId);

            FillListRequest(req, view, offset, limit, orderBy, order);

            req.Invariant = invariant;
            if (view != null)
            {
                if (view.FilterConditions.Conditions.Count > 0)
                {
                    // Assigned before the combine step, so the extra filter is merged with the
                    // view's stored conditions rather than replacing them.
                    req.FilterExpression = ModelToMessageHelper.FromFilterExpressionModel(view.FilterConditions);
                }

                if (expressionFilter != null)
                {
                    req.CombineFilterExpression(ModelToMessageHelper.FromFilterExpressionModel(expressionFilter));
                }

                foreach (var sortCondition in view.SortConditions)
                {
                    if (!req.SortConditions.Contains(sortCondition))
                    {
                        req.SortConditions.Add(sortCondition);
                    }
                }
            }
            return req;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null req. view must not be null, because its Columns,
        /// ColumnsId and SortConditions are read without a check.
        /// </summary>
        public static void FillListRequest(ListRequest req, ViewModel view, int offset, int limit, string orderBy, string order)
        {
            if (req == null)
            {
                throw new ArgumentNullException("req");
            }
            req.PageSize = limit;
            // Converts a row offset into a 1-based page number by rounding down to the page that
            // holds the offset. Offset 25 with limit 10 gives (25 - 5) / 10 + 1 = 3, and offset 0
            // gives page 1. limit must be non-zero or the modulo throws DivideByZeroException.
            req.PageToRetrieve = (offset - (offset % limit)) / limit + 1;

            foreach (var column in view.Columns)
            {
                var columnDescriptionBase = new ColumnDescriptionBase(column.Id);
                req.ColumnsToRetrieve.Add(columnDescriptionBase);
            }

            // Adds ColumnsId entries only when they are not already in ColumnsToRetrieve,
            // mirroring the duplicate check GetList applies when it reads rows.
            foreach (var columnId in view.ColumnsId)
            {
                var column = new ColumnDescriptionBase(columnId);
                if (!req.ColumnsToRetrieve.Contains(column))
                {
                    req.ColumnsToRetrieve.Add(column);
                }
            }

            if (view.FilterConditions != null && view.FilterConditions.Conditions.Count > 0)
            {
                req.FilterExpression = ModelToMessageHelper.FromFilterExpressionModel(view.FilterConditions);
            }

            if (!String.IsNullOrEmpty(orderBy))
            {
                // Any order value other than exactly "asc", including null or "ASC", sorts
                // descending. With an explicit orderBy, the view's sort conditions are not added
                // here.
                req.SortConditions.Add(new SortCondition(orderBy, order == "asc" ? Qframework.Common.SortDirection.Ascending : Qframework.Common.SortDirection.Descending));
            }
            else
            {
                foreach (var sortCondition in view.SortConditions)
                {
                    if (!req.SortConditions.Contains(sortCondition))
                    {
                        req.SortConditions.Add(sortCondition);
                    }
                }
            }
        }

        /// <summary>
        /// Both branches render the shared package selection page; only the ItemType model passed
        /// to it differs.
        /// </summary>
        public ActionResult SelectPackageToNewView(bool isWorkQueue = false)
        {
            if (isWorkQueue == false)
            {
                return View("~/Views/Settings/SelectPackage.cshtml", ItemType.PackageView);
            }
            return View("~/Views/Settings/SelectPackage.cshtml", ItemType.WorkQueueInbox);
        }

        /// <summary>
        /// Loads the view together with its permissions for the edit form.
        /// </summary>
        public async Task<ActionResult> Edit(Guid viewId, bool isPersonal)
        {
            var viewModel = await ViewActions.GetViewWithPermissions(viewId, isPersonal);

            return View("Edit", viewModel);
        }

        /// <summary>
        /// Opens the edit form prefilled from an existing view, with its id, name and description
        /// blanked. The user must supply a new name before the Validate check in the POST Edit
        /// passes.
        /// </summary>
        public async Task<ActionResult> Copy(Guid viewId, bool isPersonal)
        {
            var viewModel = await ViewActions.GetViewWithPermissions(viewId, isPersonal);

            //Clear data.
            viewModel.ListId = Guid.Empty;
            viewModel.Name = String.Empty;
            viewModel.Description = String.Empty;

            return View("Edit", viewModel);
        }


        /// <summary>
        /// Validate runs before UpdateTemplateView, so an unnamed or column-less view throws
        /// FunctionalException and nothing is sent for update.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> Edit(ViewModel templateView)
        {
            Validate(templateView);
            await ViewActions.UpdateTemplateView(templateView);

            return Content(JsonHelper.SerializeObjectWithoutCamel(new ViewModels.JsonResultViewModel() { Result = ViewModels.JsonResultType.OK }, DateParseHandling.DateTime).ToString(), "application/json");
        }



        /// <summary>
        /// This overload is selected by the DELETE verb; the POST overload below handles a list of
        /// views.
        /// </summary>
        [JsonErrorHandler]
        [HttpDelete]
        public async Task<ContentResult> Delete(Guid viewId, bool isPersonal)
        {
            await ViewActions.DeletePackageView(viewId, isPersonal);
            return Content(JsonHelper.SerializeObjectWithoutCamel(new ViewModels.JsonResultViewModel() { Result = ViewModels.JsonResultType.OK }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Reads the first uploaded file as an XML array of ViewMessage, the same type ExportAll
        /// and ExportSelection serialise, and redirects to All with a TempData message on every
        /// path.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Import()
        {
            try
            {
                HttpRequestBase request = HttpContext.Request;

                if (request.Files != null)
                {
                    var file = request.Files[0];
                    using (var reader = new StreamReader(file.InputStream))
                    {
                        // Read or XML parse errors fall through to the outer catch and report
                        // FileFormatError. Failures inside ImportViews are caught here and report
                        // the exception's own message, so the two causes show different texts.
                        var importFile = SerializationUtility.XmlToObject<ViewMessage[]>(reader.ReadToEnd());
                        try
                        {
                            await ViewActions.ImportViews(importFile);
                        }
                        catch (Exception ex)
                        {
                            TempData["TypeMsg"] = "error";
                            TempData["Msg"] = ex.Message;
                            return Redirect(Url.Action("All"));
                        }                        
                    }
                }
            }
            catch (Exception)
            {
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = Resources.FileFormatError;
                return Redirect(Url.Action("All"));
            }            

            // Reached only when neither catch block returned.
            TempData["TypeMsg"] = "success";
            TempData["Msg"] = Resources.ItemsImportedCorrectly;
            return Redirect(Url.Action("All"));
        }

        /// <summary>
        /// Deletes each item on its own, so one failure does not stop the rest, and each item gets
        /// its own OK or Error entry. FunctionalException messages pass through, while other
        /// exceptions get the generic AnErrorOcurred text. The outer result is OK even when every
        /// item failed.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> Delete(List<ViewExportModel> items)
        {
            List<JsonResultViewModel> result = new List<JsonResultViewModel>();
            foreach(var view in items)
            {
                try
                {
                    await ViewActions.DeletePackageView(view.ListId, view.IsPersonal);
                    result.Add(new JsonResultViewModel()
                    {
                        Result = JsonResultType.OK,
                        Data = view
                    });
                }
                catch (FunctionalException ex)
                {
                    result.Add(new JsonResultViewModel()
                    {
                        Result = JsonResultType.Error,
                        Data = view,
                        Message = ex.Message
                    });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel()
                    {
                        Result = JsonResultType.Error,
                        Data = view,
                        Message = Resources.AnErrorOcurred
                    });
                }
            }

            return Content(JsonHelper.SerializeObjectWithoutCamel(new ViewModels.JsonResultViewModel() { Result = ViewModels.JsonResultType.OK, Data = result }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Converts each view under the root package with ExportHelper.Transform and returns the
        /// array as a UTF-8 XML download named ViewExport.xml.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<FileResult> ExportAll()
        {
            var views = await ViewActions.GetAllViewsToExport(PackageInfo.RootPackageId);
            List<ViewMessage> converted = new List<ViewMessage>();

            foreach (var view in views)
            {
                converted.Add(ExportHelper.Transform(view));
            }
            var buffer = Encoding.UTF8.GetBytes(SerializationUtility.ObjectToXmlString(converted.ToArray()));

            return File(buffer, "text/xml", "ViewExport.xml");
        }

        /// <summary>
        /// Only non-personal items are exported; personal ones are skipped without notice, so the
        /// file can hold fewer views than were selected.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<FileResult> ExportSelection(List<ItemExportModel> itemExportModels)
        {
            List<ViewMessage> views = new List<ViewMessage>();
            foreach (var item in itemExportModels)
            {
                if (item.IsPersonal == false)
                {
                    views.Add(await ViewActions.GetViewMessage(item.Id, item.IsPersonal));
                }
            }
            var buffer = Encoding.UTF8.GetBytes(SerializationUtility.ObjectToXmlString(views.ToArray()));

            return File(buffer, "text/xml", "ViewExport.xml");
        }

        /// <summary>
        /// A null or empty name fails first, then an empty column list. Columns itself is read
        /// without a null check.
        /// </summary>
        private void Validate(ViewModel templateView)
        {
            if (String.IsNullOrEmpty(templateView.Name))
            {
                throw new FunctionalException(Resources.NameRequiredError);
            }

            if (templateView.Columns.Count == 0)
            {
                throw new FunctionalException(Resources.AtLeastOneColumnRequired);
            }
        }

        /// <summary>
        /// Callers may only ask for their own tasks; any other userId throws FunctionalException
        /// before any data is read.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetMyLatestTasks(Guid userId)
        {
            if (SessionManager.SessionInformation.UserId != userId)
            {
                throw new FunctionalException(Resources.YouCannotAccessHere);
            }

            // Reads the first five rows of a fixed view (Offset 0 with Limit 5 is page 1 of size
            // 5), with Invariant forwarded to the list request.
            var task = await GetViewDataResult(new ListSimpleRequest()
            {
                IsPersonal = false,
                Limit = 5,
                Offset = 0,
                ViewId = new Guid("7f04bb9f-b599-4e09-a1e7-66a29027d4b7"),
                Invariant = true
            });

            foreach (var row in task.Rows)
            {
                // Ticks stays 0 when TaskTimeStarted is null, is not a string or does not parse in
                // the invariant culture, because every exception from the cast or the parse is
                // swallowed.
                long ticks = 0;

                try
                {
                    ticks = DateTime.Parse((string)row["TaskTimeStarted"], System.Globalization.CultureInfo.InvariantCulture).Ticks;
                }
                catch
                {

                }
                row.Add("Ticks", ticks);

                // Replaces the raw status with its friendly name looked up in the common
                // resources.
                row["TaskStatus"] = GlobalizationHelper.GetFriendlyName((string) row["TaskStatus"], Fennorix.Common.Properties.Resources.ResourceManager);
            }

            return Content(JsonHelper.SerializeObjectWithoutCamelAndEscape(task).ToString(), "application/json");
        }
    }
}
