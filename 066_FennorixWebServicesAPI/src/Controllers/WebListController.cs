/*
 * Serves HTTP endpoints that read task, template and flow lists for the current session. They
 * return the lists either as message arrays or as raw DataTables. Each list endpoint builds a
 * PackageListRequest rooted at the root package, names the columns it wants in a fixed order, may
 * add filters, and passes the request to PackageActions.GetPackageList with a view type. The rows
 * of the returned ListData are then read back by column position. Both DataTable endpoints add one
 * column per requested template data item, and the name-based one renames those columns
 * afterwards. Package view data goes to a shared helper, and a private helper escapes quotes for
 * DataTable filter expressions.
 */
namespace Fennorix.Web.ServicesAPI.Controllers
{
    using Fennorix.BusinessLayer.Messages.Lists;
    using Fennorix.BusinessLayer.Messages.Templates;
    using Fennorix.Common;
    using Fennorix.Web.Mvc;
    using Fennorix.Web.ServicesAPI.CommonFunctions;
    using Fennorix.Web.ServicesAPI.Messages;
    using Fennorix.Web.ServicesAPI.Shared;
    using Qframework.BusinessLayer.Messages.Lists;
    using Qframework.Common;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;
    using System.Web.Http;
    using static Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage;
    using Task = Fennorix.Web.ServicesAPI.Messages.Task;

    /// <summary>
    /// Gets its SessionManager from FennorixApiController, and every action here works through
    /// action objects built from that session.
    /// </summary>
    public class WebListController : FennorixApiController
    {
        #region Properties

        /// <summary>
        /// Each read creates a new PackageActions bound to the current SessionManager, so no
        /// instance is shared between calls.
        /// </summary>
        protected PackageActions PackageActions { get { return new PackageActions(SessionManager); } }
        /// <summary>
        /// Built the same way as PackageActions; only the package view endpoint reads it.
        /// </summary>
        protected ViewActions ViewActions { get { return new ViewActions(SessionManager); } }

        #endregion

        #region Web List functions
        /// <summary>
        /// Returns the open tasks from the ViewMyOpenTasks view as Task messages carrying step,
        /// related instance and related package instance ids, the task name, and the assigned user
        /// and work queue ids.
        /// </summary>
        [HttpGet]
        public async Task<Task[]> GetCurrentUserTasks()
        {
            var request = new PackageListRequest { PackageId = NewPackageRequest.RootPackageId };
            // A page size of int.MaxValue with page 1 asks for every matching row in one page, so
            // no paging loop follows; each list request in this class uses the same pair.
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;


            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.StepId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.RelatedInstance.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.RelatedPackageInstance.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskToUserId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskToWorkQueueId.ToString()));


            // The request carries no user condition, so which tasks come back depends on the view
            // type and on the session behind the PackageActions instance.
            var listResponse = await this.PackageActions.GetPackageList(ViewType.ViewMyOpenTasks, request);

            var resultList = new List<Task>();

            foreach (DataRow row in listResponse.ListData.Rows)
            {
                // Positional indexes 0 to 5 match the order of the ColumnsToRetrieve calls above.
                // Reordering those calls or inserting a column shifts the values given to Task.
                // The first three Guid columns must hold a valid Guid, or the constructor throws; a
                // task addressed to no work queue has an empty WorkQueueId.
                resultList.Add(new Task(new Guid(row[0].ToString()), new Guid(row[1].ToString()), new Guid(row[2].ToString()), row[3].ToString(), Guid.TryParse(row[4].ToString(), out Guid userId) ? userId : Guid.Empty, Guid.TryParse(row[5].ToString(), out Guid workQueueId) ? workQueueId : Guid.Empty));
            }

            return resultList.ToArray();
        }
        /// <summary>
        /// Lists the tasks of one flow through the ViewPackageInstanceTasks view and adds the step
        /// template name as a seventh value of each Task.
        /// </summary>
        [HttpGet]
        public async Task<Task[]> GetFlowTasks(Guid flowId)
        {
            var request = new PackageListRequest { PackageId = NewPackageRequest.RootPackageId };
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;

            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.StepId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.RelatedInstance.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.RelatedPackageInstance.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskToUserId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskToWorkQueueId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.StepTemplateName.ToString()));

            // Keeps only rows whose StepId equals flowId in its string form; Guid.ToString gives
            // the lowercase hyphenated form, e.g. 3f2504e0-4f89-11d3-9a0c-0305e82c3301.
            request.Filters.Add(new FilterCondition(ListColumnType.StepId.ToString(), ListFilterOperator.Equals, flowId.ToString()));
                                   
            var listResponser = await this.PackageActions.GetPackageList(ViewType.ViewPackageInstanceTasks, request);

            var resultList = new List<Messages.Task>();

            foreach (DataRow row in listResponser.ListData.Rows)
            {
                // Reads positions like GetCurrentUserTasks, plus index 6 for StepTemplateName,
                // which is the seventh column added above; the first three ids must parse, while
                // an unparsable user or work queue id becomes Guid.Empty.
                resultList.Add(new Task(new Guid(row[0].ToString()), new Guid(row[1].ToString()), new Guid(row[2].ToString()), row[3].ToString(), Guid.TryParse(row[4].ToString(), out Guid userId) ? userId : Guid.Empty, Guid.TryParse(row[5].ToString(), out Guid workQueueId) ? workQueueId : Guid.Empty, row[6].ToString()));
            }

            return resultList.ToArray();
        }
        /// <summary>
        /// Lists templates from the ViewTemplates view as Template messages built from template id,
        /// package template id, name and node type, read at positions 0 to 3.
        /// </summary>
        [HttpGet]
        public async Task<Fennorix.Web.ServicesAPI.Messages.Template[]> GetTemplates()
        {
            var request = new PackageListRequest { PackageId = NewPackageRequest.RootPackageId };
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;
                       
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageTemplateId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.NodeType.ToString()));

            var listResponse = await this.PackageActions.GetPackageList(ViewType.ViewTemplates, request);

            var resultList = new List<Fennorix.Web.ServicesAPI.Messages.Template>();

            foreach (DataRow row in listResponse.ListData.Rows)
            {
                // Both id columns go through new Guid, so an empty or malformed id throws
                // FormatException and fails the whole request; name and node type pass through as
                // text.
                resultList.Add(new Fennorix.Web.ServicesAPI.Messages.Template(new Guid(row[0].ToString()), new Guid(row[1].ToString()), row[2].ToString(), row[3].ToString()));
            }


            return resultList.ToArray();
        }
        /// <summary>
        /// Uses the same columns and row mapping as GetTemplates but reads the ViewMyTemplates
        /// view.
        /// </summary>
        [HttpGet]
        public async Task<Fennorix.Web.ServicesAPI.Messages.Template[]> GetMyTemplates()
        {
            var request = new PackageListRequest { PackageId = NewPackageRequest.RootPackageId };
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;

            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageTemplateId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.NodeType.ToString()));

            var listResponse = await this.PackageActions.GetPackageList(ViewType.ViewMyTemplates, request);

            var resultList = new List<Fennorix.Web.ServicesAPI.Messages.Template>();

            foreach (DataRow row in listResponse.ListData.Rows)
            {
                resultList.Add(new Fennorix.Web.ServicesAPI.Messages.Template(new Guid(row[0].ToString()), new Guid(row[1].ToString()), row[2].ToString(), row[3].ToString()));
            }

            return resultList.ToArray();
        }

        /// <summary>
        /// Returns open tasks as a raw DataTable. The rows can be limited to the templates named in
        /// TemplatesFilter, and each template data item named in TemplateDataToInclude adds one
        /// column, which is renamed to the requested name.
        /// </summary>
        [HttpPost]
        public async Task<DataTable> GetCurrentUserTasksByTemplateNamesWithDataNames(CurrentUserTasksMessage request)
        {
            // All three inputs must be present: null throws ArgumentNullException, while an empty
            // array is accepted and skips the matching step below.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            if (request.TemplatesFilter == null)
            {
                throw new ArgumentNullException(nameof(request.TemplatesFilter));
            }
            if (request.TemplateDataToInclude == null)
            {
                throw new ArgumentNullException(nameof(request.TemplateDataToInclude));
            }

            var packageListRequest = new PackageListRequest { PackageId = NewPackageRequest.RootPackageId };
            packageListRequest.PageSize = int.MaxValue;
            packageListRequest.PageToRetrieve = 1;

            // These sixteen fixed columns come first, and any data columns added below follow them
            // in the result.
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.StepId.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.RelatedInstance.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.RelatedPackageInstance.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateDescription.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateId.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageTemplateId.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.NodeType.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceReferenceId.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceStatus.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.StepStatus.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.UserName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FirstName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.LastName.ToString()));

            // Maps a template data Id back to the name the caller asked for; the column renaming
            // after the query looks names up here.
            Dictionary<string, string> dataIdNameMapping = new Dictionary<string, string>();

            if (request.TemplateDataToInclude.Length > 0)
            {
                // Loads all template data under the root package in one call, so the requested
                // names can be matched locally.
                var templateData = await this.PackageActions.GetTemplateDataWholeBranch(NewPackageRequest.RootPackageId, string.Empty);

                // Builds a DataTable.Select expression listing each requested name; e.g. Amount
                // and O'Neil give Name IN ('Amount','O''Neil').
                StringBuilder buildString = new StringBuilder("Name IN (");
                foreach (var dataName in request.TemplateDataToInclude)
                {
                    buildString.AppendFormat("'{0}',", EscapeFilterValue(dataName));
                }
                // Drops the comma after the last quoted name; the Length > 0 check above ensures
                // at least one name was appended.
                buildString.Remove(buildString.Length - 1, 1);
                buildString.Append(")");

                // The cast to TemplateDataRow[] requires the typed template data table to return
                // its selected rows as that array type.
                var selectedRows = (TemplateDataRow[])templateData.Select(buildString.ToString());
                // Copies the matching rows into a separate typed table, so the per-name lookups
                // below search only the selected rows.
                var selectedTemplates = new TemplateDataDataTable();
                foreach (var selectedRow in selectedRows)
                {
                    selectedTemplates.ImportRow(selectedRow);
                }

                // A name with no matching template data is skipped without error, and when several
                // rows share a name only the first row's Id is used. A name listed twice yields
                // the same Id twice, and Dictionary.Add then throws ArgumentException.
                foreach (var templateDesign in request.TemplateDataToInclude)
                {
                    // Loop through each item in the datatable to find the design and name
                    var designArray = (TemplateDataRow[])selectedTemplates.Select(string.Format("Name = '{0}'", EscapeFilterValue(templateDesign)));
                    if (designArray.Length > 0)
                    {
                        // The column key is PackageInstanceTemplateData, an underscore and the
                        // data Id, e.g. PackageInstanceTemplateData_42 for Id 42; the renaming
                        // loop splits on that underscore.
                        packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceTemplateData.ToString() + "_" + designArray[0].Id));
                        dataIdNameMapping.Add(designArray[0].Id, templateDesign);
                    }
                }
            }

            // An empty TemplatesFilter adds no template condition, so all open tasks from the view
            // are returned.
            if (request.TemplatesFilter.Length > 0)
            {
                var filter = new FilterCondition(ListColumnType.TemplateName.ToString());

                // Several names use Contains with the Values list, and a single name uses Equals
                // with Value. E.g. [Invoice] gives TemplateName Equals Invoice, while [Invoice,
                // Order] gives Contains with both names.
                if (request.TemplatesFilter.Length > 1)
                {
                    filter.Operator = ListFilterOperator.Contains;
                    foreach (var template in request.TemplatesFilter)
                    {
                        filter.Values.Add(template);
                    }
                }
                else
                {
                    filter.Operator = ListFilterOperator.Equals;
                    filter.Value = request.TemplatesFilter[0];
                }
                packageListRequest.Filters.Add(filter);
            }

            // Uses the same view as GetCurrentUserTasks, so the rows are open tasks with the extra
            // data columns appended.
            var listResponse = await this.PackageActions.GetPackageList(ViewType.ViewMyOpenTasks, packageListRequest);

            // Any column whose name contains an underscore is treated as a data column. The text
            // after the first underscore must be a key in dataIdNameMapping, or the indexer throws
            // KeyNotFoundException. E.g. PackageInstanceTemplateData_42 splits into
            // PackageInstanceTemplateData and 42, and is renamed to the name mapped to 42. An Id
            // that holds an underscore of its own would be cut at it.
            foreach (DataColumn column in listResponse.ListData.Columns)
            {
                if (column.ColumnName.Contains('_'))
                {
                    column.ColumnName = dataIdNameMapping[column.ColumnName.Split('_')[1]];
                }
            }


            return listResponse.ListData;
        }

        /// <summary>
        /// Works like the name-based variant but takes ids. It filters on TemplateId and adds data
        /// columns directly from the given ids, with no lookup or renaming, so those columns keep
        /// their PackageInstanceTemplateData_ id names.
        /// </summary>
        [HttpPost]
        public async Task<DataTable> GetCurrentUserTasksByTemplatesWithData(CurrentUserTasksByTemplateIdsMessage request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            if (request.TemplatesFilter == null)
            {
                throw new ArgumentNullException(nameof(request.TemplatesFilter));
            }
            if (request.TemplateDataToInclude == null)
            {
                throw new ArgumentNullException(nameof(request.TemplateDataToInclude));
            }

            var packageListRequest = new PackageListRequest { PackageId = NewPackageRequest.RootPackageId };
            packageListRequest.PageSize = int.MaxValue;
            packageListRequest.PageToRetrieve = 1;

            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.StepId.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.RelatedInstance.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.RelatedPackageInstance.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateDescription.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateId.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TemplateName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageTemplateId.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.NodeType.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceReferenceId.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceStatus.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.StepStatus.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.UserName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FirstName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.LastName.ToString()));

            // Each id becomes a column key in its ToString form, without being checked against
            // existing template data.
            if (request.TemplateDataToInclude.Length > 0)
            {
                foreach (var templateDesign in request.TemplateDataToInclude)
                {
                    packageListRequest.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceTemplateData.ToString() + "_" + templateDesign.ToString()));
                }
            }

            // Makes the same one-versus-many operator choice as the name variant, but matches
            // TemplateId against each id in its string form.
            if (request.TemplatesFilter.Length > 0)
            {
                var filter = new FilterCondition(ListColumnType.TemplateId.ToString());

                if (request.TemplatesFilter.Length > 1)
                {
                    filter.Operator = ListFilterOperator.Contains;
                    foreach (var template in request.TemplatesFilter)
                    {
                        filter.Values.Add(template.ToString());
                    }
                }
                else
                {
                    filter.Operator = ListFilterOperator.Equals;
                    filter.Value = request.TemplatesFilter[0].ToString();
                }
                packageListRequest.Filters.Add(filter);
            }

            var listResponse = await this.PackageActions.GetPackageList(ViewType.ViewMyOpenTasks, packageListRequest);

            return listResponse.ListData;
        }
        #endregion

        #region Package functions
        /// <summary>
        /// Rejects a null request, then passes it with false as the second argument and new
        /// PackageActions and ViewActions instances to PackageViewFunctions.GetPackageViewWithData,
        /// and returns that response unchanged.
        /// </summary>
        [HttpPost]
        public async Task<PackageViewDataResponse> GetPackageViewData(PackageViewDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            var listResponse = await PackageViewFunctions.GetPackageViewWithData(request, false, PackageActions, ViewActions);

            return listResponse;
        }
        #endregion

        /// <summary>
        /// Finds flows for a quick-search string in the ViewPackageInstances view and returns them
        /// as Flow messages.
        /// </summary>
        [HttpPost]
        public async Task<Flow[]> GetFlowsUsingQuickSearch(string query)
        {

            var request = new PackageListRequest { PackageId = NewPackageRequest.RootPackageId };
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.StepId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceReferenceId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceTemplateName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceStatus.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.PackageInstanceSecurityString.ToString()));
            FilterCondition filter;
            // A query that parses as a long, including a signed one such as -7, is matched exactly
            // against the reference id. Anything else, e.g. Invoice 2, matches instance names that
            // start with the query text, so a numeric query never searches names.
            if (long.TryParse(query, out long referenceId))
            {
                filter = new FilterCondition(ListColumnType.PackageInstanceReferenceId.ToString(), ListFilterOperator.Equals, query);
            }
            else
            {
                filter = new FilterCondition(ListColumnType.PackageInstanceName.ToString(), ListFilterOperator.StartsWith, query);
            }
            request.Filters.Add(filter);
            var listResponse = await this.PackageActions.GetPackageList(ViewType.ViewPackageInstances, request);

            var resultList = new List<Flow>();

            foreach (DataRow row in listResponse.ListData.Rows)
            {
                // Positions follow the six columns above. The reference id must parse as a long
                // and the security string as a byte from 0 to 255, or Parse throws and the whole
                // search fails.
                resultList.Add(new Flow(new Guid(row[0].ToString()), long.Parse(row[1].ToString()), row[2].ToString(), row[3].ToString(), row[4].ToString(), byte.Parse(row[5].ToString())));
            }

            return resultList.ToArray();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted DataTable.Select literal,
        /// e.g. O'Neil becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
