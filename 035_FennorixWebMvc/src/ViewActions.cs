using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's view operations of the Backend API: a personal view is the user's own
    /// (the My... operations), the others the package's.
    /// </summary>
    public class ViewActions : FennorixActions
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
            var mine = await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetMyTemplateViews", request);
            var package = await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetTemplateViewsRestrictedByPermissions", request);
            return mine.Select(v => ToModel(v, true)).Concat(package.Select(v => ToModel(v, false))).ToList();
        }

        public Task<List<ViewModel>> GetAllViewsForDashboards(Guid packageId)
        {
            return GetAllViews(packageId);
        }

        public async Task<List<ViewModel>> GetSystemViews()
        {
            var views = await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetTemplateViews",
                new TemplateViewRequestResponse { PackageId = PackageInfo.RootPackageId, SystemView = true });
            return views.Select(v => ToModel(v, false)).ToList();
        }

        public async Task<List<TemplateViewMessage>> GetAllViewsToExport(Guid packageId)
        {
            return await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetTemplateViews",
                new TemplateViewRequestResponse { PackageId = packageId, IncludeInherited = true });
        }

        public async Task UpdateTemplateView(ViewModel view)
        {
            await SessionManager.Connector.PostAsync<TemplateViewRequestResponse>(view.IsPersonal ? "UpdateMyTemplateView" : "UpdateTemplateView", ToMessage(view));
        }

        public async Task DeletePackageView(Guid viewId, bool isPersonal)
        {
            await SessionManager.Connector.DeleteAsync(isPersonal ? "DeleteMyTemplateView" : "DeleteTemplateView", new { viewId });
        }

        public async Task ImportViews(ViewMessage[] views)
        {
            foreach (var view in views)
                await SessionManager.Connector.PostAsync("ImportTemplateView", view);
        }

        private static ViewModel ToModel(TemplateViewMessage message, bool isPersonal)
        {
            return new ViewModel(message.ListType)
            {
                ListId = message.ListId,
                PackageId = message.PackageId,
                ListOwner = message.ListOwner,
                Name = message.Name,
                Description = message.Description,
                IsPersonal = isPersonal,
                Columns = (message.Columns ?? new List<Qframework.BusinessLayer.Messages.Lists.ColumnAppearance>())
                    .Select(c => new ColumnAppearanceModel(c.Id, c.Name, c.HorizontalAlign)).ToList(),
                SortConditions = message.SortConditions ?? new List<Qframework.BusinessLayer.Messages.Lists.SortCondition>(),
                FilterConditions = ModelToMessageHelper.ToFilterExpressionModel(message.FilterExpression),
                ParameterConditions = message.ParameterConditions ?? new List<Qframework.BusinessLayer.Messages.Lists.ParameterCondition>(),
                PageSize = message.PageSize,
                PageButtonCount = message.PageButtonCount
            };
        }

        private static TemplateViewMessage ToMessage(ViewModel view)
        {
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
    }
}
