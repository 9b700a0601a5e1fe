/*
 * Exposes task, flow and template lists from the package store as session-enabled SOAP web
 * methods. Each list method builds a PackageListRequest rooted at the root package and names the
 * columns it wants. It asks for a single page of int.MaxValue rows, so the whole list comes back
 * at once, and passes the request to PackageInfo.GetPackageList with a ViewType that decides which
 * rows apply. Results are either mapped row by row, by column position, into Task, Template or
 * Flow messages, or returned as the raw DataTable. The name-based task query first turns template
 * data names into ids, then renames the returned data columns back to those names.
 * GetPackageViewData alone hands its request straight on to PackageViewFunctions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Services;
using System.Xml.Serialization;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.Web.Services.Messages;
using Qframework.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer;
using Fennorix.Web.Services.BusinessLogic;
using Fennorix.Web.Services.CommonFunctions;
using Fennorix.Export.Messages;

namespace Fennorix.Web.Services
{
    /// <summary>
    /// The namespace given here qualifies every SOAP message and the generated WSDL, so changing it
    /// changes the contract that existing clients were built against.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class WebLists : System.Web.Services.WebService
    {
        /// <summary>
        /// Gets current user tasks.
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession=true)]
        public Fennorix.Web.Services.Messages.Task[] GetCurrentUserTasks()
        {
            // A fresh request is built on every call, and nothing is shared between web methods or
            // kept between calls.
            PackageListRequest request = new PackageListRequest();
            // Every query in this class starts from the root package, and the ViewType passed to
            // GetPackageList is what separates tasks, templates and flow instances.
            request.PackageId = Fennorix.BusinessLayer.Messages.Templates.NewPackageRequest.RootPackageId;
            // Column order is significant: the loop below reads the returned cells by index, so
            // inserting or reordering a column here shifts every later index.
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Id.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.State.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.StateUniqueId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskType.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskHandlerId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskToWorkQueueId.ToString()));
            // A page size of int.MaxValue with page 1 makes the whole result one page, so callers
            // never see paging; a very large list is built in memory in full.
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;
            
            // The TasksMine view picks the rows; nothing in the request itself names a user, so
            // whose tasks come back is decided inside the view.
            Qframework.BusinessLayer.Messages.Lists.ListResponse response = PackageInfo.GetPackageList(ViewType.TasksMine, request);

            List<Fennorix.Web.Services.Messages.Task> tasks = new List<Messages.Task>();
            // An empty result gives an empty loop, and the method then returns an empty array
            // rather than null.
            foreach (DataRow row in response.ListData.Rows)
            {
                // Rows are read by position, so the order of ColumnsToRetrieve above must match
                // these indexes: 0 Id, 1 State, 2 StateUniqueId, 3 TaskType, 4 TaskHandlerId, 5
                // TaskToWorkQueueId (empty for a task addressed to no work queue). new Guid
                // throws FormatException if any of the other id cells is empty or DBNull.
                tasks.Add(new Fennorix.Web.Services.Messages.Task(new Guid(row[0].ToString()), new Guid(row[1].ToString()), new Guid(row[2].ToString()), row[3].ToString(), new Guid(row[4].ToString()), Guid.TryParse(row[5].ToString(), out Guid workQueueId) ? workQueueId : Guid.Empty));
            }

            // The list is converted to an array because the web method returns Task[], which the
            // XML serializer writes as a repeated element.
            return tasks.ToArray();
        }

        /// <summary>
        /// Gets flow tasks.
        /// </summary>
        /// <param name="flowid">The flow id.</param>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]        
        public Fennorix.Web.Services.Messages.Task[] GetFlowTasks(Guid flowid)
        {
            // Builds the same six-column request as GetCurrentUserTasks, so the row mapping below
            // relies on the same column order.
            PackageListRequest request = new PackageListRequest();
            request.PackageId = Fennorix.BusinessLayer.Messages.Templates.NewPackageRequest.RootPackageId;
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Id.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.State.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.StateUniqueId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskType.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskHandlerId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskToWorkQueueId.ToString()));
            // The only filter is Id equal to the given flow id, compared as its string form; a
            // flow that is not in the running flows view gives an empty array.
            request.Filters.Add(new Qframework.BusinessLayer.Messages.Lists.FilterCondition(ListColumnType.Id.ToString(), Qframework.Common.ListFilterOperator.Equals, flowid.ToString()));
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;

            // Unlike GetCurrentUserTasks, the rows come from the RunningFlowsInstances view, not
            // from TasksMine.
            Qframework.BusinessLayer.Messages.Lists.ListResponse response = PackageInfo.GetPackageList(ViewType.RunningFlowsInstances, request);

            List<Fennorix.Web.Services.Messages.Task> tasks = new List<Messages.Task>();
            foreach (DataRow row in response.ListData.Rows)
            {
                // The same positional mapping as in GetCurrentUserTasks: cells 0, 1, 2 and 4 must
                // hold Guid text, and cell 5 falls back to Guid.Empty when it does not parse.
                tasks.Add(new Fennorix.Web.Services.Messages.Task(new Guid(row[0].ToString()), new Guid(row[1].ToString()), new Guid(row[2].ToString()), row[3].ToString(), new Guid(row[4].ToString()), Guid.TryParse(row[5].ToString(), out Guid workQueueId) ? workQueueId : Guid.Empty));
            }

            return tasks.ToArray();
        }

        /// <summary>
        /// Gets templates.
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public Fennorix.Web.Services.Messages.Template[] GetTemplates()
        {
            // Template rows have four columns: 0 PackageTemplateId, 1 PackageId, 2 Name and 3
            // PdfTemplateFilePath, which the constructor call below reads in that order.
            PackageListRequest request = new PackageListRequest();
            request.PackageId = Fennorix.BusinessLayer.Messages.Templates.NewPackageRequest.RootPackageId;
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PackageTemplateId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PackageId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Name.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PdfTemplateFilePath.ToString()));
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;

            // The Templates view supplies the rows; GetMyTemplates sends an identical request
            // against TemplatesMine instead.
            Qframework.BusinessLayer.Messages.Lists.ListResponse response = PackageInfo.GetPackageList(ViewType.Templates, request);

            List<Fennorix.Web.Services.Messages.Template> templates = new List<Messages.Template>();
            foreach (DataRow row in response.ListData.Rows)
            {
                // The two id cells must parse as Guids or a FormatException ends the call; a
                // DBNull name or path becomes an empty string through ToString.
                templates.Add(new Fennorix.Web.Services.Messages.Template(new Guid(row[0].ToString()), new Guid(row[1].ToString()), row[2].ToString(), row[3].ToString()));
            }

            return templates.ToArray();
        }

        /// <summary>
        /// Gets my templates.
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public Fennorix.Web.Services.Messages.Template[] GetMyTemplates()
        {
            // Same four columns and positional mapping as GetTemplates; only the view differs.
            PackageListRequest request = new PackageListRequest();
            request.PackageId = Fennorix.BusinessLayer.Messages.Templates.NewPackageRequest.RootPackageId;
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PackageTemplateId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PackageId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Name.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PdfTemplateFilePath.ToString()));
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;

            // TemplatesMine narrows the rows; as with TasksMine, no user id is passed in the
            // request.
            Qframework.BusinessLayer.Messages.Lists.ListResponse response = PackageInfo.GetPackageList(ViewType.TemplatesMine, request);

            List<Fennorix.Web.Services.Messages.Template> templates = new List<Messages.Template>();
            foreach (DataRow row in response.ListData.Rows)
            {
                templates.Add(new Fennorix.Web.Services.Messages.Template(new Guid(row[0].ToString()), new Guid(row[1].ToString()), row[2].ToString(), row[3].ToString()));
            }

            return templates.ToArray();
        }

        /// <summary>
        /// Get my tasks with dataNames instead of data ids.
        /// </summary>
        /// <param name="templatesFilter">The template filter.</param>
        /// <param name="dataToInclude">Names of the data to include.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// dataToInclude - data to include is mandatory. If no data should be inluded, please pass an empty string[].
        /// or
        /// templatesFilter - templates filter is mandatory. If no template filter is supposed to be used, please pass an empty string[].
        /// </exception>
        [WebMethod(EnableSession = true)]
        public DataTable GetCurrentUserTasksByTemplateNamesWithDataNames(string[] templatesFilter, string[] dataToInclude)
        {
            // An empty array is the way to ask for no filter or no extra data; only null is
            // rejected, before any request is built.
            if(templatesFilter == null)
            {
                throw new ArgumentNullException(nameof(templatesFilter));
            }
            if(dataToInclude == null)
            {
                throw new ArgumentNullException(nameof(dataToInclude));
            }

            // The sixteen fixed columns are added first, and any template data columns are
            // appended after them, so data columns always come last in the returned table.
            PackageListRequest request = new PackageListRequest();
            request.PackageId = Fennorix.BusinessLayer.Messages.Templates.NewPackageRequest.RootPackageId;
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Id.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.State.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.StateUniqueId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Ad.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PackageTemplateId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Name.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PackageId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PdfTemplateFilePath.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.FlowNumber.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TemplateName.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Creator.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.LastModification.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.LastModify.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.LastModifyFullname.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskType.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;

            // Mapping of ids to readable names
            Dictionary<String, String> dataIdsToDataNames = new Dictionary<string, string>();

            // request data fields
            if(dataToInclude.Length > 0)
            {
                // Loads every template data definition under the root package, so names can be
                // matched however deep their template sits.
                Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage templateData = PackageInfo.GetTemplateDataWholeBranch(new Fennorix.BusinessLayer.Messages.Templates.PackageDataRequest(Fennorix.BusinessLayer.Messages.Templates.NewPackageRequest.RootPackageId));

                // filter for wished names
                StringBuilder filterStringBuilder = new StringBuilder("Name IN (");
                foreach(String name in dataToInclude)
                {
                    filterStringBuilder.AppendFormat("'{0}',", EscapeFilterValue(name));
                }
                // The array is known to be non-empty here, so at least one "'x'," was appended and
                // there is always a trailing comma to drop.
                filterStringBuilder.Remove(filterStringBuilder.Length - 1, 1);  // remove trailing comma
                filterStringBuilder.Append(")");

                // DataTable.Select evaluates the expression and returns the matching rows, which
                // are cast to the typed row type for the Id access below.
                Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage.TemplateDataRow[] filteredTemplateData =
                    (Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage.TemplateDataRow[])templateData.TemplateData.Select(filterStringBuilder.ToString());

                // copy rows to new datatable
                Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage.TemplateDataDataTable filteredTemplateDataDataTable =
                    new Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage.TemplateDataDataTable();
                // ImportRow copies each match into a separate table, so the per-name lookups below
                // search only the rows that matched one of the requested names.
                foreach(Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage.TemplateDataRow rowToImport in filteredTemplateData)
                {
                    filteredTemplateDataDataTable.ImportRow(rowToImport);
                }

                // get ids
                foreach(string name in dataToInclude)
                {
                    // Names are looked up in the caller's order, which sets the order of the added
                    // data columns; when several definitions share a name, only the first match is
                    // used.
                    Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage.TemplateDataRow[] filteredForNameTemplateDataRow =
                        (Fennorix.BusinessLayer.Messages.Templates.TemplateDataMessage.TemplateDataRow[])filteredTemplateDataDataTable.Select(String.Format("Name = '{0}'", EscapeFilterValue(name)));

                    // A name with no matching definition is skipped: it gets no column and no
                    // mapping, and no error is raised.
                    if (filteredForNameTemplateDataRow.Length > 0)
                    {
                        // Concatenating the enum with a string uses the enum's name, which gives a
                        // column key of the form TemplateData_ followed by the data id.
                        request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TemplateData + "_" + filteredForNameTemplateDataRow[0].Id));

                        // save mapping for later
                        dataIdsToDataNames.Add(filteredForNameTemplateDataRow[0].Id, name);
                    }
                }
            }
            // The template filter matches the Name column; with no names given, no filter is added
            // and all of the view's tasks are returned.
            if(templatesFilter.Length > 0)
            {
                Qframework.BusinessLayer.Messages.Lists.FilterCondition templateFilter = new Qframework.BusinessLayer.Messages.Lists.FilterCondition(ListColumnType.Name.ToString());
                // Two or more names use EqualsAny with the Values list, while a single name uses
                // Equals with the scalar Value; for example, {"A","B"} matches either name, and
                // {"A"} matches A alone.
                if (templatesFilter.Length > 1)
                {
                    templateFilter.Operator = Qframework.Common.ListFilterOperator.EqualsAny;
                    foreach (String templateName in templatesFilter)
                    {
                        templateFilter.Values.Add(templateName);
                    }
                }
                else
                {
                    templateFilter.Operator = Qframework.Common.ListFilterOperator.Equals;
                    templateFilter.Value = templatesFilter[0];
                }
                request.Filters.Add(templateFilter);
            }
            
            // Runs the query against TasksMine, the same view used by GetCurrentUserTasks, but
            // with the wider column set and any data columns.
            Qframework.BusinessLayer.Messages.Lists.ListResponse response = PackageInfo.GetPackageList(ViewType.TasksMine, request);

            // set missing column headers
            foreach (DataColumn column in response.ListData.Columns)
            {
                // Any column whose name contains an underscore is treated as a data column; the
                // part after the first underscore is looked up in the mapping. This relies on the
                // TemplateData_ columns being the only such names, since a missing key throws
                // KeyNotFoundException.
                if (column.ColumnName.Contains('_'))
                {
                    // A returned column named TemplateData_ followed by an id becomes the caller's
                    // name for that id, for example Amount, so clients read data by the names they
                    // asked for.
                    column.ColumnName = dataIdsToDataNames[column.ColumnName.Split('_')[1]];
                }
            }

            // Returns the list's own DataTable with its renamed headers, and the ASMX serializer
            // writes both its schema and its rows to the client.
            return response.ListData;
        }

        /// <summary>
        /// Gets my tasks with dataIds instead of data names.
        /// </summary>
        /// <param name="templatesFilter">The templates filter.</param>
        /// <param name="dataToInclude">The data to include.</param>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public DataTable GetCurrentUserTasksByTemplatesWithData(Guid[] templatesFilter, Guid[] dataToInclude)
        {
            // Same contract as the name-based method: an empty array means no filter or no data
            // columns, and null is rejected.
            if (templatesFilter == null)
            {
                throw new ArgumentNullException(nameof(templatesFilter));
            }
            if (dataToInclude == null)
            {
                throw new ArgumentNullException(nameof(dataToInclude));
            }

            // The fixed sixteen columns match the name-based method, so both tables share their
            // leading layout.
            PackageListRequest request = new PackageListRequest();
            request.PackageId = Fennorix.BusinessLayer.Messages.Templates.NewPackageRequest.RootPackageId;
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Id.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.State.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.StateUniqueId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Ad.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PackageTemplateId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Name.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PackageId.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.PdfTemplateFilePath.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.FlowNumber.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TemplateName.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Creator.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.LastModification.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.LastModify.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.LastModifyFullname.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskType.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;

            // Each id is added as-is as a TemplateData_ column and is not checked against the
            // template data, so what an unknown id returns is decided by GetPackageList.
            foreach(Guid id in dataToInclude)
            {
                request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TemplateData + "_" + id));
            }
            // This filters on PackageTemplateId, using each Guid's default hyphenated string form;
            // one id uses Equals and two or more use EqualsAny, as in the name-based method.
            if(templatesFilter.Length > 0)
            {
                Qframework.BusinessLayer.Messages.Lists.FilterCondition templateFilter = new Qframework.BusinessLayer.Messages.Lists.FilterCondition(ListColumnType.PackageTemplateId.ToString());
                if (templatesFilter.Length > 1)
                {
                    templateFilter.Operator = Qframework.Common.ListFilterOperator.EqualsAny;
                    foreach(Guid templateId in templatesFilter)
                    {
                        templateFilter.Values.Add(templateId.ToString());
                    }
                }
                else
                {
                    templateFilter.Operator = Qframework.Common.ListFilterOperator.Equals;
                    templateFilter.Value = templatesFilter[0].ToString();
                }
                request.Filters.Add(templateFilter);
            }

            Qframework.BusinessLayer.Messages.Lists.ListResponse response = PackageInfo.GetPackageList(ViewType.TasksMine, request);

            // Data columns keep their TemplateData_ followed by the id names here, because this
            // method builds no name mapping and renames nothing.
            return response.ListData;
        }

        /// <summary>
        /// Get package view data
        /// </summary>
        /// <param name="request">PackageViewDataRequest parameters</param>
        /// <returns>PackageViewDataResponse</returns>
        [WebMethod(EnableSession = true)]
        public PackageViewDataResponse GetPackageViewData(PackageViewDataRequest request)
        {
            // Only a null request is rejected here, and any other checks on the request are left
            // to PackageViewFunctions.
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The whole result comes from PackageViewFunctions.GetPackageViewWithData, which is
            // called with false as its second argument.
            return PackageViewFunctions.GetPackageViewWithData(request, false);
        }

        /// <summary>
        /// Search flows based on text query or instance number.
        /// </summary>
        /// <param name="query">The search query (text or number)</param>
        /// <returns>The searched flows.</returns>
        [WebMethod(EnableSession = true)]
        public Flow[] GetFlowsUsingQuickSearch(String query)
        {
            // Flow rows have six columns, read by position after the query, so their order must
            // match the indexes in the loop.
            PackageListRequest request = new PackageListRequest();
            request.PackageId = Fennorix.BusinessLayer.Messages.Templates.NewPackageRequest.RootPackageId;
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;

            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Id.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.FlowNumber.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.TemplateName.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Description.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.Creator.ToString()));
            request.ColumnsToRetrieve.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnDescriptionBase(ListColumnType.FlowProgress.ToString()));
            
            Qframework.BusinessLayer.Messages.Lists.FilterCondition filter;
            Int64 number;
            // The parsed number only selects the branch, and the filter carries the query text as
            // typed. For example, "1042" and "-7" are exact FlowNumber searches, while "Invoice"
            // or "12a" become a TemplateName Contains search; a null query fails to parse and
            // takes the Contains branch.
            if(Int64.TryParse(query, out number))
            {
               filter = new Qframework.BusinessLayer.Messages.Lists.FilterCondition(ListColumnType.FlowNumber.ToString(), Qframework.Common.ListFilterOperator.Equals, query);
            }
            else
            {
                filter = new Qframework.BusinessLayer.Messages.Lists.FilterCondition(ListColumnType.TemplateName.ToString(), Qframework.Common.ListFilterOperator.Contains, query);
            }
            request.Filters.Add(filter);
            
            // The Instances view supplies the rows; whether running and finished flows both appear
            // depends on that view.
            Qframework.BusinessLayer.Messages.Lists.ListResponse response = PackageInfo.GetPackageList(ViewType.Instances, request);

            List<Flow> flows = new List<Flow>();
            // Int64.Parse and Byte.Parse throw on an empty or DBNull cell, and Byte.Parse also
            // throws on a progress value outside 0 to 255, which ends the whole call.
            foreach (DataRow row in response.ListData.Rows)
            {
                // Positional read: 0 Id, 1 FlowNumber, 2 TemplateName, 3 Description, 4 Creator, 5
                // FlowProgress, the percentage of the flow's steps done, as a Byte.
                flows.Add(new Flow(new Guid(row[0].ToString()), Int64.Parse(row[1].ToString()), row[2].ToString(), row[3].ToString(), row[4].ToString(), Byte.Parse(row[5].ToString())));
            }

            // An empty result returns an empty array.
            return flows.ToArray();
        }

        /// <summary>
        /// Escapes a value for use inside a quoted DataTable filter expression.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeFilterValue(string value)
        {
            // Doubles every single quote so the value stays inside its quotes in a filter
            // expression; for example, O'Brien becomes O''Brien, and a null value is returned
            // unchanged as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
