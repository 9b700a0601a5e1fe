using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.Common;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's package operations of the Backend API.
    /// </summary>
    public partial class PackageActions : FennorixActions
    {
        public PackageActions()
        {
        }

        public PackageActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Whether the user holds the operation on the package (a template version or any item of
        /// it); no package means the root package.
        /// </summary>
        public bool IsOperationAllowed(PackageOperation operation, Guid? packageId)
        {
            // Waits for the back end's answer; IsOperationAllowedAsync asks the same operation
            // without blocking.
            return SessionManager.Connector.Get<bool>("IsOperationAllowed", new { operation, packageId });
        }

        /// <summary>
        /// packageId defaults to null, which the back end takes as the root package, as in
        /// IsOperationAllowed.
        /// </summary>
        public Task<bool> IsOperationAllowedAsync(PackageOperation operation, Guid? packageId = null)
        {
            return SessionManager.Connector.GetAsync<bool>("IsOperationAllowed", new { operation, packageId });
        }

        /// <summary>
        /// A template datum as a form item: its data type and control.
        /// </summary>
        public async Task<SimpleInteractionItemModel> GetTemplateDataRenderInfo(Guid dataId)
        {
            var info = await SessionManager.Connector.GetAsync<DataRenderInfoMessage>("GetTemplateDataRenderInfo", new { dataId });
            // An empty or null configuration gives no XElement instead of a parse failure, but
            // malformed XML still throws. Missing bounds widen to the full decimal range, so a
            // datum with no MinValue accepts down to decimal.MinValue.
            var model = new SimpleInteractionItemModel { Name = dataId.ToString(), ConfigurationXml = string.IsNullOrEmpty(info.ConfigurationXml) ? null : System.Xml.Linq.XElement.Parse(info.ConfigurationXml),
                DomainId = info.DomainId, MinValue = info.MinValue ?? decimal.MinValue, MaxValue = info.MaxValue ?? decimal.MaxValue };
            // A type name the enum does not know, or a null one, leaves the model's default
            // DataType instead of throwing. The control type below is handled the same way.
            if (Enum.TryParse(info.DataType, out DomainDataType dataType))
                model.DataType = dataType;
            if (Enum.TryParse(info.DomainType, out ControlType controlType))
                model.ControlType = controlType;
            return model;
        }

        /// <summary>
        /// The domain data type of a list column: a template datum's, or a system column's.
        /// </summary>
        public async Task<DomainDataType> GetColumnType(ListColumnInfo column)
        {
            // A template datum is found by its item id. An application column without one falls
            // through to the system-column mapping.
            if (column.IsApplicationData && column.ItemId.HasValue)
                return (await GetTemplateDataRenderInfo(column.ItemId.Value)).DataType;
            return GetDomainDataType(column.ColumnType.GetSystemColumnType());
        }

        /// <summary>
        /// The domain data type a system column's values have.
        /// </summary>
        public DomainDataType GetDomainDataType(SystemColumnType columnType)
        {
            // Every numeric kind maps to Integer, Percentage and Number64 included. Any column
            // type not listed here, a new one too, is treated as String.
            switch (columnType)
            {
                case SystemColumnType.Boolean:
                    return DomainDataType.Boolean;
                case SystemColumnType.Number:
                case SystemColumnType.Number64:
                case SystemColumnType.Percentage:
                    return DomainDataType.Integer;
                case SystemColumnType.Date:
                    return DomainDataType.Date;
                case SystemColumnType.DateTime:
                    return DomainDataType.DateTime;
                case SystemColumnType.Guid:
                    return DomainDataType.Guid;
                case SystemColumnType.File:
                    return DomainDataType.File;
                case SystemColumnType.FullText:
                case SystemColumnType.LargeText:
                case SystemColumnType.LargeTextAndDescription:
                    return DomainDataType.FullText;
                default:
                    return DomainDataType.String;
            }
        }

        /// <summary>
        /// A page of the list a view of the type shows, through the list operation of that type.
        /// </summary>
        public Task<ListResponse> GetPackageList(ViewType listType, PackageListRequest request)
        {
            // The operation name comes from the view type. A type with no mapping asks for the
            // user's own tasks.
            return SessionManager.Connector.PostAsync<ListResponse>(GetListOperation(listType), request);
        }

        /// <summary>
        /// Several view types share one list operation. For example, FlowDiagram and FlowsOverview
        /// both list template versions.
        /// </summary>
        private static string GetListOperation(ViewType listType)
        {
            switch (listType)
            {
                case ViewType.MyRespondedTasks:
                    return "GetMyRespondedTasks";
                case ViewType.MyWork:
                    return "GetMyNotifications";
                case ViewType.MyActions:
                    return "GetMyActions";
                case ViewType.FlowOverview:
                case ViewType.FlowsDashboard:
                    return "GetFlows";
                case ViewType.FlowDiagram:
                case ViewType.FlowsOverview:
                    return "GetTemplateVersions";
                case ViewType.TaskDiagram:
                case ViewType.TasksOverview:
                case ViewType.TasksDashboard:
                case ViewType.ProcessOverview:
                    return "GetTasksTo";
                case ViewType.ActionDiagram:
                case ViewType.ActionsDashboard:
                    return "GetActionsTo";
                case ViewType.WorkQueueInbox:
                    return "GetWorkQueueTasksTo";
                default:
                    return "GetMyTasks";
            }
        }

        /// <summary>
        /// The templates whose production version the user can start.
        /// </summary>
        public async Task<List<TemplateInfoModel>> GetTemplates()
        {
            // One page of int.MaxValue rows fetches every row in a single call. Recursive takes in
            // the whole package tree below the root.
            var request = new PackageListRequest(PackageInfo.RootPackageId) { Recursive = true, PageSize = int.MaxValue, PageToRetrieve = 1 };
            // Only these columns are asked for, and the mapping below reads them by the same
            // names.
            foreach (var column in new[] { "TemplateId", "TemplateVersionId", "TemplateName", "TemplateDescription" })
                request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(column));
            var list = await SessionManager.Connector.PostAsync<ListResponse>("GetTemplateVersionsToStartFlow", request);
            // A null cell becomes DBNull, whose text is empty, so Guid.Parse throws on a row
            // without an id. A missing name or description stays null through the as-string cast.
            return list.ListData.Rows.Cast<DataRow>().Select(r => new TemplateInfoModel
            {
                TemplateId = Guid.Parse(r["TemplateId"].ToString()),
                VersionId = Guid.Parse(r["TemplateVersionId"].ToString()),
                Name = r["TemplateName"] as string,
                Description = r["TemplateDescription"] as string
            }).ToList();
        }

        public async Task<bool> IsBpmn(Guid versionId)
        {
            return (await GetTemplateVersionGraphInfo(versionId)).IsBpmn;
        }

        public Task<TemplateVersionRequestResponse> GetTemplateVersionGraphInfo(Guid versionId)
        {
            // This read is sent as a PUT, with the version id carried in the request's PackageId
            // field.
            return SessionManager.Connector.PutAsync<TemplateVersionRequestResponse>("GetTemplateVersionGraphInfo", new SimpleTemplateVersionRequestResponse { PackageId = versionId });
        }

        /// <summary>
        /// The version's drawing; the flow's steps are named on it by the page's script.
        /// </summary>
        public Task<TemplateVersionRequestResponse> GetTemplateVersionGraphInfoWithFlowNames(Guid templateId, Guid versionId, List<FlowStepModel> flowSteps, Guid? containerStepId)
        {
            return GetTemplateVersionGraphInfo(versionId);
        }

        public async Task<List<TemplateStepModel>> GetTemplateSteps(Guid templateId, Guid versionId)
        {
            var version = await GetTemplateVersionGraphInfo(versionId);
            // A step with no parent gets Guid.Empty as its parent id instead of null.
            return version.Steps.Select(s => new TemplateStepModel
            {
                TemplateStepId = s.Id,
                TemplateStepClassId = s.TemplateStepClassId,
                ParentTemplateStepId = s.ParentTemplateStepId ?? Guid.Empty,
                Name = s.Name
            }).ToList();
        }

        /// <summary>
        /// The data of a version and of the packages above it, by id.
        /// </summary>
        public async Task<Dictionary<Guid, TemplateDataModel>> GetTemplateData(Guid versionId)
        {
            var data = await SessionManager.Connector.GetAsync<TemplateDataMessage>("GetInheritedTemplateData", new { packageId = versionId });
            // ToDictionary throws on a repeated id, so each inherited datum must come back once.
            // Guid.Parse throws on an id that is not a Guid.
            return data.TemplateData.Rows.Cast<TemplateDataMessage.TemplateDataRow>().ToDictionary(r => Guid.Parse(r.Id), r => new TemplateDataModel
            {
                Id = Guid.Parse(r.Id),
                Name = r.Name,
                Description = r.Description,
                DomainName = r.DomainName,
                Group = r.GroupName,
                Line = r.LineBlock,
                IsMultivalued = r.IsArray
            });
        }

        public Task<TemplateVersionRequestResponse> GetTemplateVersionGraphInfo(Guid templateId, Guid versionId)
        {
            return GetTemplateVersionGraphInfo(versionId);
        }

        /// <summary>
        /// A template version: its name and description, and its template's.
        /// </summary>
        public async Task<TemplateInfoModel> GetTemplateInfo(Guid templateId, Guid versionId)
        {
            var version = await GetTemplateVersionGraphInfo(versionId);
            // The name and description are the version's, from the graph info. The two ids are
            // echoed from the arguments.
            return new TemplateInfoModel { TemplateId = templateId, VersionId = versionId, Name = version.Name, Description = version.Description };
        }

        public async Task<Guid> GetTemplateVersionInProduction(Guid templateId)
        {
            // Returns Guid.Empty when the response is not a TemplateRequestResponse (the package
            // is not a template) or when no production version is set.
            return (await SessionManager.Connector.GetAsync<PackageRequestResponse>("GetPackageBasicInfo", new { packageId = templateId }) as TemplateRequestResponse)?.ProductionVersionId ?? Guid.Empty;
        }

        /// <summary>
        /// The roles of a version and of the packages above it, with their members.
        /// </summary>
        public async Task<List<RoleItemModel>> GetInheritedTemplateRoles(Guid versionId)
        {
            var roles = await SessionManager.Connector.GetAsync<TemplateRoleMessage>("GetInheritedTemplateRolesFull", new { packageId = versionId });
            // Only the id and name of each role are kept.
            return roles.TemplateRole.Rows.Cast<TemplateRoleMessage.TemplateRoleRow>().Select(r => new RoleItemModel { RoleId = Guid.Parse(r.Id), Name = r.Name }).ToList();
        }

        /// <summary>
        /// A page of the tasks addressed to a work queue.
        /// </summary>
        public Task<ListResponse> GetWorkQueueTasks(WorkQueueTasksToListRequest request)
        {
            return SessionManager.Connector.PostAsync<ListResponse>("GetWorkQueueTasksTo", request);
        }
    }
}
