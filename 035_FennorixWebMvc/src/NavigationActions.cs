using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;
using Newtonsoft.Json;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's navigation operations of the Backend API.
    /// </summary>
    public class NavigationActions : FennorixActions
    {
        public NavigationActions()
        {
        }

        public NavigationActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// The user's own views come first, then the package's views that permissions allow,
        /// inherited ones included. The model keeps no mark of which list a view came from.
        /// </summary>
        public async Task<List<TemplateViewModel>> GetPackageViewsForMenu(Guid packageId)
        {
            var request = new TemplateViewRequestResponse { PackageId = packageId, IncludeInherited = true };
            var mine = await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetMyTemplateViews", request);
            var package = await SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetTemplateViewsRestrictedByPermissions", request);
            return mine.Concat(package).Select(v => new TemplateViewModel(v.ListType)
            {
                ListId = v.ListId, ListOwner = v.ListOwner, Name = v.Name, Description = v.Description
            }).ToList();
        }

        public async Task<List<SimpleChartModel>> GetPackageChartsForMenu(Guid packageId)
        {
            return (await new ChartActions((FennorixSessionManager)SessionManager).GetAllCustomCharts(packageId)).ToList();
        }

        /// <summary>
        /// Uses KpiActions.GetAllKpis, so personal KPIs come first. The personal flag is not
        /// carried to the menu item.
        /// </summary>
        public async Task<List<SimpleKpiModel>> GetPackageKpisForMenu(Guid packageId)
        {
            return (await new KpiActions((FennorixSessionManager)SessionManager).GetAllKpis(packageId))
                .Select(k => new SimpleKpiModel { Id = k.Id, KpiOwner = k.KpiOwner, Name = k.Name, Description = k.Description }).ToList();
        }

        public async Task<List<SimpleDashboardModel>> GetPackageDashboardsForMenu(Guid packageId)
        {
            // packageId is not passed on, since GetAllDashboards takes no package.
            return (await new DashboardActions((FennorixSessionManager)SessionManager).GetAllDashboards())
                .Select(d => new SimpleDashboardModel { Id = d.Id, Name = d.Name, Description = d.Description, IsPersonal = d.IsPersonal }).ToList();
        }

        /// <summary>
        /// The user's own links (my links), which the Links menu lists; the sidebar menu holds the package's.
        /// </summary>
        public async Task<List<PackageLinkModel>> GetPackageLinksForMenu()
        {
            return (await SessionManager.Connector.GetAsync<List<PackageLinkMessage>>("GetMyPackageLinks", new { })).Select(ToLinkModel).ToList();
        }

        public async Task<List<MenuItemModel>> GetMenuItems()
        {
            // Menu items are the root package's links that the user's permissions allow, with
            // their children nested.
            return (await GetLinks()).Select(ToMenuItem).ToList();
        }

        public Task<int> GetMyTasksCount()
        {
            return SessionManager.Connector.PostAsync<int>("GetMyTasksCount", new PackageListRequest(PackageInfo.RootPackageId) { Recursive = true });
        }

        /// <summary>
        /// The icons of the icon list whose name holds the search text, at most count of them.
        /// </summary>
        public List<IconItemModel> GetIcons(string search, int count)
        {
            // The list is parsed from the resource on every call. A null or empty search matches
            // all; otherwise any name containing the text matches, ignoring case. A count of 0 or
            // less gives none.
            return JsonConvert.DeserializeObject<List<IconItemModel>>(Properties.Resources.IconList)
                .Where(i => string.IsNullOrEmpty(search) || (i.Name ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
                .Take(count).ToList();
        }

        private Task<List<PackageLinkMessage>> GetLinks()
        {
            return SessionManager.Connector.GetAsync<List<PackageLinkMessage>>("GetPackageLinksRestrictedByPermissions", new { packageId = PackageInfo.RootPackageId });
        }

        /// <summary>
        /// Icon is always set, even when the link has no icon name. Internal so LinkActions can
        /// share it.
        /// </summary>
        internal static PackageLinkModel ToLinkModel(PackageLinkMessage link)
        {
            return new PackageLinkModel
            {
                Id = link.Id, Name = link.Name, Description = link.Description, Url = link.Url, Target = link.Target, Type = link.Type,
                Icon = new IconItemBaseModel { Name = link.IconName },
                ChildNodes = (link.ChildNodes ?? new List<PackageLinkMessage>()).Select(ToLinkModel).ToList()
            };
        }

        /// <summary>
        /// The menu form keeps no description.
        /// </summary>
        private static MenuItemModel ToMenuItem(PackageLinkMessage link)
        {
            return new MenuItemModel
            {
                Id = link.Id, Name = link.Name, Url = link.Url, Target = link.Target, Type = link.Type,
                Icon = new IconItemBaseModel { Name = link.IconName },
                ChildItems = (link.ChildNodes ?? new List<PackageLinkMessage>()).Select(ToMenuItem).ToList()
            };
        }
    }
}
