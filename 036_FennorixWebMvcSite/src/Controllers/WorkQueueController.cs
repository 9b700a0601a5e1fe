/*
 * Serves the work queue pages and their JSON endpoints: it renders queue and view-management
 * pages, returns paged task rows for a queue, and applies take, leave, file, restore and assign
 * actions to batches of tasks. Task listing resolves a queue view (either saved or sent by the
 * client) and builds a filter from full-text search and client conditions.
 * GetWorkQueueTasksToListRequest turns the view, paging and sort into a list request, and
 * GetFormattedResultList reshapes the returned rows into dictionaries. The batch actions handle
 * each item on its own and report a result per item. The three management pages check the
 * package-properties permission and throw NotAuthorizedException when it is denied.
 */
using Newtonsoft.Json;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Models;
using Fennorix.Common;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Helpers;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Mvc;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.ExpressionTree;
using Qframework.Web.Shared.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class WorkQueueController : FennorixController
    {
        /// <summary>
        /// Renders the "WorkQueues" view with every work queue the organization layer returns.
        /// </summary>
        public ActionResult All()
        {
            var response = OrganizationActions.GetWorkQueues();

            return View("WorkQueues", response);
        }

        public async Task<ActionResult> ShowWorkQueue(Guid nodeId, string viewId = "")
        {
            // An empty or missing viewId becomes Guid.Empty and is passed on as the view to load.
            // A non-empty value that is not a valid GUID makes Guid.Parse throw FormatException
            // before any lookup.
            var viewResultGuid = string.IsNullOrEmpty(viewId) ? Guid.Empty : Guid.Parse(viewId);
            var view = await ViewActions.GetWorkQueueView(nodeId, viewResultGuid);

            return View("WorkQueue", view);
        }

        /// <summary>
        /// POST variant of the task listing. Unlike the GET variant, it accepts a view definition
        /// sent by the client and extra filter conditions on top of the search text.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> GetWorkQueueTasks(Guid nodeId, ListRequestWorkQueueModel request)
        {
            WorkQueueViewModel view = null;

            // A view model sent in the request replaces the saved view entirely, so request.ViewId
            // is then ignored.
            if (request.ExpressionModel != null)
            {
                view = request.ExpressionModel;
            }
            else
            {
                view = await ViewActions.GetWorkQueueView(nodeId, request.ViewId);
            }

            FilterExpressionModel expressionModel = null;
            if (!string.IsNullOrEmpty(request.Search))
            {
                // Full-text search is turned into one condition per column that can match the
                // text. If no condition can be built, the query could only return nothing, so an
                // empty result is returned without calling the package layer.
                expressionModel = await ModelHelper.CreateExpressionFullText(view.Columns, request.Search);
                if (expressionModel.Conditions.Count == 0)
                {
                    return Content(JsonHelper.SerializeObjectWithoutCamelAndEscape(TableDataListResult.EmptyResult()).ToString(), "application/json");
                }
            }

            if (request.FilterConditions != null)
            {
                // Client filter conditions are kept as they are when there is no search
                // expression; otherwise they are merged with it.
                expressionModel = expressionModel == null
                                ? request.FilterConditions
                                : request.FilterConditions.CombineFilterExpression(expressionModel);
            }

            // Paging, sort and filter are resolved against the root package; the view's own filter
            // is added inside the helper.
            var requestWorkQueue = this.GetWorkQueueTasksToListRequest(Qframework.Web.Mvc.CommonsHelper.GetRootPackageId(), view, request.Offset, request.Limit, request.Sort, request.Order, expressionModel);

            ListResponse listResponse = await this.PackageActions.GetWorkQueueTasks(requestWorkQueue);

            var newListResult = GetFormattedResultList(view, listResponse);

            // Total is the backend's full record count, not the number of rows on this page, so
            // the client table can compute its page count.
            var viewResult = new TableDataListResult() { Total = listResponse.RecordsCount, Rows = newListResult, Result = JsonResultType.OK };

            return Content(JsonHelper.SerializeObjectWithoutCamelAndEscape(viewResult).ToString(), "application/json");
        }

        /// <summary>
        /// GET variant: it always loads the saved view by request.ViewId and supports only search
        /// text, with no client view or extra filter conditions.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetWorkQueueTasks(Guid nodeId, ListSimpleRequest request)
        {
            var view = await ViewActions.GetWorkQueueView(nodeId, request.ViewId);

            FilterExpressionModel expressionModel = null;
            if (!string.IsNullOrEmpty(request.Search))
            {
                expressionModel = await ModelHelper.CreateExpressionFullText(view.Columns, request.Search);

                if (expressionModel.Conditions.Count == 0)
                {
                    return Content(JsonHelper.SerializeObjectWithoutCamelAndEscape(TableDataListResult.EmptyResult()).ToString(), "application/json");
                }
            }

            var requestToSubject = this.GetWorkQueueTasksToListRequest(Qframework.Web.Mvc.CommonsHelper.GetRootPackageId(), view, request.Offset, request.Limit, request.Sort, request.Order, expressionModel);

            ListResponse listResponse = await this.PackageActions.GetWorkQueueTasks(requestToSubject);

            var resultList = GetFormattedResultList(view, listResponse);

            var viewResult = new TableDataListResult() { Total = listResponse.RecordsCount, Rows = resultList, Result = JsonResultType.OK };

            return Content(JsonHelper.SerializeObjectWithoutCamelAndEscape(viewResult).ToString(), "application/json");
        }

        /// <summary>
        /// Builds one dictionary per returned row. Status and assigned user are folded into a
        /// single TaskToStatus value, followed by the view's other columns and then any extra
        /// ColumnsId values. Every column read with row.Field must exist in the result rows, or the
        /// DataRow indexer throws.
        /// </summary>
        private List<Dictionary<string, object>> GetFormattedResultList(WorkQueueViewModel view, ListResponse response)
        {
            var resultList = new List<Dictionary<string, object>>();

            foreach (DataRow row in response.ListData.Rows)
            {
                var resultDictionary = new Dictionary<string, object>();

                // Both columns are looked up by the enum member's name, so the result set must use
                // exactly those column names.
                var status = row.Field<object>(Enum.GetName(typeof(ListColumnType), ListColumnType.TaskToStatus));
                var assignedToUser = row.Field<object>(Enum.GetName(typeof(ListColumnType), ListColumnType.TaskToUserId));
                // "Undefined" is kept only when the status cell is null.
                var resultStatus = "Undefined";

                if (status != null)
                {
                    // The stored status is compared as text with the localized friendly name of
                    // Assigned, so it only matches when the backend and this request use the same
                    // resource culture.
                    if (status.ToString() == GlobalizationHelper.GetFriendlyName(StepToStatus.Assigned, Fennorix.Common.Properties.Resources.ResourceManager))
                    {
                        // A null user or Guid.Empty counts as nobody, so the task is reported as
                        // AssignedToNobody.
                        if (assignedToUser != null && assignedToUser.ToString() != Guid.Empty.ToString())
                        {
                            // Both ids are compared as strings. Example: a row user equal to the
                            // session UserId gives AssignedToMe; any other non-empty id gives
                            // AssignedToUser.
                            if (assignedToUser.ToString() == SessionManager.SessionInformation.UserId.ToString())
                            {
                                resultStatus = WorkQueueTaskStatus.AssignedToMe.ToString();
                            }
                            else
                            {
                                resultStatus = WorkQueueTaskStatus.AssignedToUser.ToString();
                            }
                        }
                        else
                        {
                            resultStatus = WorkQueueTaskStatus.AssignedToNobody.ToString();
                        }
                    }
                    else
                    {
                        // Any non-null status other than Assigned is reported as Worked.
                        resultStatus = WorkQueueTaskStatus.Worked.ToString();
                    }
                }

                // The derived status is added first, so the ColumnsId loop below cannot overwrite
                // it with the raw column value.
                resultDictionary.Add(ListColumnType.TaskToStatus.ToString(), resultStatus);

                // The raw status and user id columns are skipped here because their meaning is
                // already carried by the derived status.
                foreach (var column in view.Columns.Where(c => c.Id != ListColumnType.TaskToStatus.ToString() && c.Id != ListColumnType.TaskToUserId.ToString()))
                {
                    var value = row.Field<object>(column.Id);

                    resultDictionary.Add(column.Id, value);
                }

                // ColumnsId may name columns that are not shown in the view; only those not
                // already added are read from the row.
                foreach (string columnId in view.ColumnsId)
                {
                    if (!resultDictionary.Keys.Contains(columnId))
                    {
                        resultDictionary.Add(columnId, row.Field<object>(columnId));
                    }
                }

                resultList.Add(resultDictionary);
            }

            return resultList;
        }

        /// <summary>
        /// Combines the view's saved filter and sort with the caller's filter, paging and sort into
        /// one list request for the view's node.
        /// </summary>
        private WorkQueueTasksToListRequest GetWorkQueueTasksToListRequest(Guid packageId, WorkQueueViewModel view, int offset, int limit, string sort, string order, FilterExpressionModel expressionFilter = null)
        {
            var request = new WorkQueueTasksToListRequest(packageId, view.NodeId);

            // The view's saved filter is set first, and the caller's expression is then combined
            // with it, so both must match.
            if (view.FilterConditions.Conditions.Count > 0)
            {
                request.FilterExpression = ModelToMessageHelper.FromFilterExpressionModel(view.FilterConditions);
            }

            if (expressionFilter != null)
            {
                request.CombineFilterExpression(ModelToMessageHelper.FromFilterExpressionModel(expressionFilter));
            }

            request.PageSize = limit;
            // Converts a zero-based row offset into a one-based page number. Example: offset 25,
            // limit 10 gives (25 - 5) / 10 + 1 = 3, so an offset that falls inside a page selects
            // that page. A limit of zero throws DivideByZeroException.
            request.PageToRetrieve = (offset - (offset % limit)) / limit + 1;

            foreach (var column in view.Columns)
            {
                var columnDescriptionBase = new ColumnDescriptionBase(column.Id);

                request.ColumnsToRetrieve.Add(columnDescriptionBase);
            }

            foreach (string columnId in view.ColumnsId)
            {
                var columnDescriptionBase = new ColumnDescriptionBase(columnId);

                // The duplicate check depends on how ColumnDescriptionBase compares in Contains,
                // since a new instance is built for each id.
                if (!request.ColumnsToRetrieve.Contains(columnDescriptionBase))
                {
                    request.ColumnsToRetrieve.Add(columnDescriptionBase);
                }
            }

            // An explicit client sort replaces the view's saved sort conditions instead of adding
            // to them.
            if (!string.IsNullOrEmpty(sort))
            {
                // Only the exact string "asc" sorts ascending; any other order value, including
                // "ASC" or null, sorts descending.
                request.SortConditions.Add(new SortCondition(sort, order == "asc" ? SortDirection.Ascendant : SortDirection.Descendant));
            }
            else
            {
                // Without a client sort, the view's saved sort conditions are copied, skipping any
                // already in the list.
                foreach (var sortCondition in view.SortConditions)
                {
                    if (!request.SortConditions.Contains(sortCondition))
                    {
                        request.SortConditions.Add(sortCondition);
                    }
                }
            }

            return request;
        }

        /// <summary>
        /// Takes each listed task for the current user. The outer result is always OK, even when
        /// every item fails, so callers must check the Result of each entry in Data.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> TakeTask(List<TaskToSimpleModel> items)
        {
            var result = new List<JsonResultViewModel>();

            foreach (var taskTo in items)
            {
                // Each item is tried separately, so one failure does not stop the rest of the
                // batch.
                try
                {
                    await FlowActions.TakeTask(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId);
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.OK, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId) });
                }
                catch (FunctionalException e)
                {
                    // Functional errors pass their own message to the client.
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = e.Message });
                }
                catch (Exception)
                {
                    // Any other exception is reported with the generic localized error text
                    // instead of its own message.
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = Fennorix.Web.Mvc.Site.Properties.Resources.AnErrorOcurred });
                }
            }

            // Data holds one entry per input item, in input order, each carrying the task ids so
            // the client can match outcomes to rows.
            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK, Data = result }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Same batch pattern as TakeTask, releasing each task through FlowActions.LeaveTask.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> LeaveTask(List<TaskToSimpleModel> items)
        {
            var result = new List<JsonResultViewModel>();

            foreach (var taskTo in items)
            {
                try
                {
                    await FlowActions.LeaveTask(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId);
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.OK, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId) });
                }
                catch (FunctionalException e)
                {
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = e.Message });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = Fennorix.Web.Mvc.Site.Properties.Resources.AnErrorOcurred });
                }
            }

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK, Data = result }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Same batch pattern as TakeTask, calling FlowActions.FileTask for each item.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> FileTask(List<TaskToSimpleModel> items)
        {
            var result = new List<JsonResultViewModel>();

            foreach (var taskTo in items)
            {
                try
                {
                    await FlowActions.FileTask(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId);
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.OK, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId) });
                }
                catch (FunctionalException e)
                {
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = e.Message });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = Fennorix.Web.Mvc.Site.Properties.Resources.AnErrorOcurred });
                }
            }

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK, Data = result }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Same batch pattern as TakeTask, calling FlowActions.RestoreTask for each item.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> RestoreTask(List<TaskToSimpleModel> items)
        {
            var result = new List<JsonResultViewModel>();

            foreach (var taskTo in items)
            {
                try
                {
                    await FlowActions.RestoreTask(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId);
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.OK, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId) });
                }
                catch (FunctionalException e)
                {
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = e.Message });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = Fennorix.Web.Mvc.Site.Properties.Resources.AnErrorOcurred });
                }
            }

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK, Data = result }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> AssignTask(List<TaskToSimpleModel> items)
        {
            var result = new List<JsonResultViewModel>();

            foreach (var taskTo in items)
            {
                try
                {
                    // Unlike the other batch actions, this one also passes the target user from
                    // each item's TaskToUserId.
                    await FlowActions.AssignTask(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId, taskTo.TaskToUserId);
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.OK, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId) });
                }
                catch (FunctionalException e)
                {
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = e.Message });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel() { Result = JsonResultType.Error, Data = new TaskToSimpleIdModel(taskTo.FlowId, taskTo.TaskId, taskTo.TaskToId), Message = Fennorix.Web.Mvc.Site.Properties.Resources.AnErrorOcurred });
                }
            }

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK, Data = result }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        public async Task<ActionResult> ManageWorkQueueViews()
        {
            // The permission is checked with a null package id rather than a specific package.
            if (await this.PackageActions.IsOperationAllowedAsync(PackageOperation.PackageProperties, default(Guid?)))
            {
                var viewModel = await this.ViewActions.GetTrayViewsWithPermissions();

                return View("WorkQueueViews", viewModel);
            }

            // The message names the denied operation by its localized friendly name.
            throw new NotAuthorizedException(
                string.Format(
                    Fennorix.Web.Mvc.Site.Properties.Resources.NotAuthorizedToPerformThisAction,
                    GlobalizationHelper.GetFriendlyName(PackageOperation.PackageProperties, Fennorix.Common.Properties.Resources.ResourceManager)));
        }

        public async Task<ActionResult> ManageWorkQueueInboxes(Guid? packageId)
        {
            // A missing packageId falls back to the root package, so both the permission check and
            // the rendered view use the root.
            if (packageId == null)
            {
                packageId = Qframework.Web.Mvc.CommonsHelper.GetRootPackageId();
            }

            if (await this.PackageActions.IsOperationAllowedAsync(PackageOperation.PackageProperties, packageId.Value))
            {
                // The package id itself is the model of the default view for this action.
                return View(packageId.Value);
            }

            throw new NotAuthorizedException(
                string.Format(
                    Fennorix.Web.Mvc.Site.Properties.Resources.NotAuthorizedToPerformThisAction,
                    GlobalizationHelper.GetFriendlyName(PackageOperation.PackageProperties, Fennorix.Common.Properties.Resources.ResourceManager)));
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetNodeTrayViews(Guid nodeId)
        {
            var trayViews = await this.ViewActions.GetNodeTrayViews(nodeId);

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK, Data = trayViews }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetTrayViews()
        {
            var trayViews = await this.ViewActions.GetTrayViews();

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK, Data = trayViews }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetSystemTrayViews()
        {
            var trayViews = await this.ViewActions.GetSystemTrayViews();

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK, Data = trayViews }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Replaces the tray views attached to a node with the posted list of view ids.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> UpdateTrayViews(Guid nodeId, List<Guid> views)
        {
            await this.ViewActions.UpdateTemplateTrayViews(nodeId, views);

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        public async Task<ActionResult> ManageSystemTray()
        {
            // The permission check runs against the root package through PackageInfo rather than
            // PackageActions.
            if (await PackageInfo.IsOperationAllowedAsync(PackageInfo.RootPackageId, PackageOperation.PackageProperties))
            {
                var viewModel = await this.ViewActions.GetSystemTrayViews();

                return View(viewModel);
            }

            throw new NotAuthorizedException(
                string.Format(
                    Fennorix.Web.Mvc.Site.Properties.Resources.NotAuthorizedToPerformThisAction,
                    GlobalizationHelper.GetFriendlyName(PackageOperation.PackageProperties, Fennorix.Common.Properties.Resources.ResourceManager)));
        }

        /// <summary>
        /// Replaces the system tray's views with the posted list and returns a bare OK result.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> UpdateSystemTrayViews(List<Guid> views)
        {
            await this.ViewActions.UpdateSystemTrayViews(views);

            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel() { Result = JsonResultType.OK }, DateParseHandling.DateTime).ToString(), "application/json");
        }
    }
}
