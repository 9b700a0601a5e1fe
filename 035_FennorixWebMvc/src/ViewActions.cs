using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.Web.Mvc;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's view operations of the Backend API: a personal view is the user's own
    /// (the My... operations), the others the package's.
    /// </summary>
    public partial class ViewActions : FennorixActions
    {
        public ViewActions()
        {
        }

        public ViewActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        public async Task<ViewModel> GetView(Guid viewId, bool isPersonal)
        {
            return ToModel(await GetViewMessage(viewId, isPersonal), isPersonal);
        }

        public async Task<ViewModel> GetViewWithPermissions(Guid viewId, bool isPersonal)
        {
            // Only the package's views have a permission-bearing read. A personal view is read
            // plainly.
            var message = isPersonal ? await GetViewMessage(viewId, true)
                : await SessionManager.Connector.GetAsync<TemplateViewMessage>("GetTemplateViewWithPermissions", new { viewId });
            return ToModel(message, isPersonal);
        }

        public async Task<ViewMessage> GetViewMessage(Guid viewId, bool isPersonal)
        {
            return await SessionManager.Connector.GetAsync<ViewMessage>(isPersonal ? "GetMyTemplateView" : "GetTemplateView", new { viewId });
        }

        /// <summary>
        /// The user's own views and the package's, with those of the packages above it.
        /// </summary>
        public async Task<List<ViewModel>> GetAllViews(Guid packageId)
        {
            var request = new TemplateViewRequestResponse { PackageId = packageId, IncludeInherited = true };
            // The two reads run one after the other. The user's own views come first in the
            // result, then the package's.
            var mine = await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetMyTemplateViews", request);
            // The package's views are limited to those the user has permission on.
            // GetAllViewsToExport has no such limit.
            var package = await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetTemplateViewsRestrictedByPermissions", request);
            return mine.Select(v => ToModel(v, true)).Concat(package.Select(v => ToModel(v, false))).ToList();
        }

        public Task<List<ViewModel>> GetAllViewsForDashboards(Guid packageId)
        {
            return GetAllViews(packageId);
        }

        public async Task<List<ViewModel>> GetSystemViews()
        {
            // Asked at the root package with SystemView set. The results are mapped as package
            // views, not personal ones.
            var views = await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetTemplateViews",
                new TemplateViewRequestResponse { PackageId = PackageInfo.RootPackageId, SystemView = true });
            return views.Select(v => ToModel(v, false)).ToList();
        }

        public async Task<List<TemplateViewMessage>> GetAllViewsToExport(Guid packageId)
        {
            // Unlike GetAllViews, this includes no personal views and applies no permission limit.
            // The messages stay unmapped for export.
            return await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetTemplateViews",
                new TemplateViewRequestResponse { PackageId = packageId, IncludeInherited = true });
        }

        public async Task UpdateTemplateView(ViewModel view)
        {
            // IsPersonal picks the operation, so it must match how the view was read. Otherwise
            // the other store's operation is asked with this id.
            await SessionManager.Connector.PostAsync<TemplateViewRequestResponse>(view.IsPersonal ? "UpdateMyTemplateView" : "UpdateTemplateView", ToMessage(view));
        }

        public async Task DeletePackageView(Guid viewId, bool isPersonal)
        {
            await SessionManager.Connector.DeleteAsync(isPersonal ? "DeleteMyTemplateView" : "DeleteTemplateView", new { viewId });
        }

        public async Task ImportViews(ViewMessage[] views)
        {
            // Views are imported one at a time, in array order. A failing import stops the rest,
            // and those before it have already been sent.
            foreach (var view in views)
                await SessionManager.Connector.PostAsync("ImportTemplateView", view);
        }

        private static ViewModel ToModel(TemplateViewMessage message, bool isPersonal)
        {
            // The model's class follows the list type; see NewView.
            var view = NewView(message.ListType);
            view.ListId = message.ListId;
            view.PackageId = message.PackageId;
            view.ListOwner = message.ListOwner;
            view.Name = message.Name;
            view.Description = message.Description;
            view.IsPersonal = isPersonal;
            // Missing lists become empty ones, so the model's columns, sorts and parameters are
            // never null.
            view.Columns = (message.Columns ?? new List<Qframework.BusinessLayer.Messages.Lists.ColumnAppearance>())
                .Select(c => new ColumnAppearanceModel(c.Id, c.Name, c.HorizontalAlign)).ToList();
            view.SortConditions = message.SortConditions ?? new List<Qframework.BusinessLayer.Messages.Lists.SortCondition>();
            view.FilterConditions = ModelToMessageHelper.ToFilterExpressionModel(message.FilterExpression);
            view.ParameterConditions = message.ParameterConditions ?? new List<Qframework.BusinessLayer.Messages.Lists.ParameterCondition>();
            view.PageSize = message.PageSize;
            view.PageButtonCount = message.PageButtonCount;
            return view;
        }

        /// <summary>
        /// A view of the model of its list: actions, tasks, notifications, flows or templates.
        /// </summary>
        private static ViewModel NewView(ViewType listType)
        {
            // Groups the view types the same way as GetListOperation in PackageActions. Any type
            // not listed, WorkQueueInbox included, gets a task view.
            switch (listType)
            {
                case ViewType.MyActions:
                case ViewType.ActionDiagram:
                case ViewType.ActionsDashboard:
                    return new ActionViewModel(listType);
                case ViewType.MyWork:
                    return new NotificationViewModel(listType);
                case ViewType.FlowOverview:
                case ViewType.FlowsDashboard:
                    return new FlowViewModel(listType);
                case ViewType.FlowDiagram:
                case ViewType.FlowsOverview:
                    return new TemplateViewModel(listType);
                default:
                    return new TaskViewModel(listType);
            }
        }

        private static TemplateViewMessage ToMessage(ViewModel view)
        {
            // Columns must not be null here. A null FilterConditions goes out as a null
            // FilterExpression.
            return new TemplateViewMessage
            {
                ListId = view.ListId,
                PackageId = view.PackageId,
                ListOwner = view.ListOwner,
                ListType = view.ListType,
                Name = view.Name,
                Description = view.Description,
                Columns = view.Columns.Select(c => new Qframework.BusinessLayer.Messages.Lists.ColumnAppearance(c.Id, c.Name) { HorizontalAlign = c.HorizontalAlign }).ToList(),
                SortConditions = view.SortConditions,
                FilterExpression = view.FilterConditions == null ? null : ModelToMessageHelper.FromFilterExpressionModel(view.FilterConditions),
                ParameterConditions = view.ParameterConditions,
                PageSize = view.PageSize,
                PageButtonCount = view.PageButtonCount
            };
        }

        #region Work queues

        /// <summary>
        /// A view of the work queue's tasks: the one asked for, else the first of the queue's tray,
        /// else of the system tray, else the queue's default columns.
        /// </summary>
        public async Task<WorkQueueViewModel> GetWorkQueueView(Guid nodeId, Guid viewId)
        {
            // An explicit viewId is read as a package view. With Guid.Empty, the node's tray is
            // asked first, then the system tray (node Guid.Empty). The built-in view is used only
            // when both trays are empty, and it is never stored.
            var message = viewId != Guid.Empty
                ? await SessionManager.Connector.GetAsync<TemplateViewMessage>("GetTemplateView", new { viewId })
                : (await GetTray(nodeId)).TrayViews.FirstOrDefault() ?? (await GetTray(Guid.Empty)).TrayViews.FirstOrDefault() ?? DefaultWorkQueueView();
            // Mapped as a package view so the common mapping fills columns, sorts and filters. Its
            // fields are then copied onto the queue model.
            var view = ToModel(message, false);
            var queueView = new WorkQueueViewModel
            {
                NodeId = nodeId, ListId = view.ListId, PackageId = view.PackageId, ListOwner = view.ListOwner, Name = view.Name, Description = view.Description,
                Columns = view.Columns, SortConditions = view.SortConditions, FilterConditions = view.FilterConditions,
                ParameterConditions = view.ParameterConditions, PageSize = view.PageSize, PageButtonCount = view.PageButtonCount
            };
            return queueView;
        }

        /// <summary>
        /// The view of a queue with no tray view: each task, its flow and template, when it came,
        /// its status and who has it.
        /// </summary>
        private static TemplateViewMessage DefaultWorkQueueView()
        {
            // The view is named by the translated list type name, with ten rows a page, at the
            // root package.
            var message = new TemplateViewMessage { ListType = ViewType.WorkQueueInbox, PackageId = PackageInfo.RootPackageId, Name = ViewType.WorkQueueInbox.ToString().GetTranslatedMessage(), PageSize = 10,
                Columns = new List<Qframework.BusinessLayer.Messages.Lists.ColumnAppearance>(), SortConditions = new List<Qframework.BusinessLayer.Messages.Lists.SortCondition>() };
            foreach (var column in new[] { ListColumnType.TaskName, ListColumnType.FlowName, ListColumnType.TemplateName, ListColumnType.TaskTimeStarted, ListColumnType.TaskToStatus, ListColumnType.TaskToUser })
                message.Columns.Add(new Qframework.BusinessLayer.Messages.Lists.ColumnAppearance(column.ToString(), column.ToString().GetTranslatedMessage()));
            // Oldest arrivals come first.
            message.SortConditions.Add(new Qframework.BusinessLayer.Messages.Lists.SortCondition(ListColumnType.TaskTimeStarted.ToString(), Qframework.Common.SortDirection.Ascending));
            return message;
        }

        public async Task<List<ViewModel>> GetNodeTrayViews(Guid nodeId)
        {
            return (await GetTray(nodeId)).TrayViews.Select(v => ToModel(v, false)).ToList();
        }

        /// <summary>
        /// The system tray: the views every work queue shows unless it has its own.
        /// </summary>
        public Task<List<ViewModel>> GetSystemTrayViews()
        {
            // Guid.Empty stands for the system tray here, in GetWorkQueueView and in
            // UpdateSystemTrayViews.
            return GetNodeTrayViews(Guid.Empty);
        }

        public Task<List<ViewModel>> GetTrayViews()
        {
            // This covers the user's own views and the root package's, kept only when they are
            // work queue views. Result is read inside ContinueWith, so a failed read surfaces
            // wrapped in an AggregateException.
            return GetAllViews(PackageInfo.RootPackageId).ContinueWith(t => t.Result.Where(v => v.ListType == ViewType.WorkQueueInbox).ToList());
        }

        public async Task<List<ViewModel>> GetTrayViewsWithPermissions()
        {
            var views = await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetTemplateTrayViewsRestrictedByPermission", new TemplateTrayViewRequest());
            return views.Select(v => ToModel(v, false)).ToList();
        }

        public Task UpdateTemplateTrayViews(Guid nodeId, List<Guid> views)
        {
            // A null list is sent as an empty one rather than as null.
            return SessionManager.Connector.PostAsync("UpdateTemplateTrayViews", new UpdateTemplateTrayViewRequest { TrayId = nodeId, ViewIds = views ?? new List<Guid>() });
        }

        public Task UpdateSystemTrayViews(List<Guid> views)
        {
            return UpdateTemplateTrayViews(Guid.Empty, views);
        }

        private Task<TemplateTrayViewResponse> GetTray(Guid nodeId)
        {
            return SessionManager.Connector.PutAsync<TemplateTrayViewResponse>("GetTemplateTrayViews", new TemplateTrayViewRequest { TrayId = nodeId });
        }

        #endregion
    }
}
