/*
 * Exposes HTTP endpoints that export charts, KPIs, views, packages, organization nodes, links and
 * dashboards as portable messages, and import them back. Export by package first lists the
 * package's items, then fetches each one again by id with its permissions and passes it through
 * ExportHelper.Transform. Export by id skips the listing step. Import endpoints check their input
 * and hand the payload to the matching actions object. Every actions property builds a new
 * instance bound to the shared SessionManager, and some calls cast it to the Fennorix.Web.Mvc type
 * to reach its async methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using Task = System.Threading.Tasks.Task;

using Fennorix.Export;
using Fennorix.Export.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Services.Mvc;
using Fennorix.Web.ServicesAPI.Messages;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    /// <summary>
    /// Every actions property below constructs a new object on each read, so a loop that reads one
    /// inside its body creates one instance per iteration; they share state only through
    /// SessionManager.
    /// </summary>
    public class WebDeployController : FennorixApiController
    {
        protected ChartActions ChartActions
        {
            get
            {
                return new ChartActions(SessionManager);
            }
        }

        protected KpiActions KpiActions
        {
            get
            {
                return new KpiActions(SessionManager);
            }
        }

        protected ViewActions ViewActions
        {
            get
            {
                return new ViewActions(SessionManager);
            }
        }

        protected PackageActions PackageActions
        {
            get
            {
                return new PackageActions(SessionManager);
            }
        }

        protected OrganizationActions OrganizationActions
        {
            get
            {
                return new OrganizationActions(SessionManager);
            }
        }

        protected WebLinkActions WebLinkActions
        {
            get
            {
                return new WebLinkActions(SessionManager);
            }
        }

        protected DashboardActions DashboardActions
        {
            get
            {
                return new DashboardActions(SessionManager);
            }
        }

        #region Chart Methods

        /// <summary>
        /// Runs in two phases: a synchronous listing of the package's own charts, then one awaited
        /// permissions fetch per chart, in sequence. The result holds one entry per listed chart,
        /// in listing order.
        /// </summary>
        [HttpGet]
        public async Task<ChartMessage[]> ExportChartsByPackage(Guid packageId)
        {
            TemplateChartRequestResponse requestMessage = new TemplateChartRequestResponse { PackageId = packageId, IncludeInherited = false };
            List<TemplateChartMessage> charts = ChartActions.GetPackageCharts(requestMessage);
            var returningCharts = new List<ChartMessage>();
            foreach (TemplateChartMessage chart in charts)
            {
                // The listed TemplateChartMessage is used only for its ChartId; the exported
                // content comes from this second fetch.
                returningCharts.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.ChartActions)ChartActions).GetPackageChartWithPermissions(chart.ChartId)));
            }
            return returningCharts.ToArray();
        }

        /// <summary>
        /// Ids are exported in the order given, one awaited fetch each, so a duplicate id yields a
        /// duplicate entry and an empty list yields an empty array.
        /// </summary>
        [HttpPost]
        public async Task<ChartMessage[]> ExportChartsById(ExportChartsRequest inputMessage)
        {
            if (inputMessage == null)
                throw new ArgumentNullException(nameof(inputMessage));
            // The parameter name reported here is "chartIds", not the property name, so callers
            // see the JSON-style field name.
            if (inputMessage.ChartIds == null)
                throw new ArgumentNullException("chartIds");

            var returningCharts = new List<ChartMessage>();
            foreach (Guid chartId in inputMessage.ChartIds)
            {
                returningCharts.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.ChartActions)ChartActions).GetPackageChartWithPermissions(chartId)));
            }
            return returningCharts.ToArray();
        }

        /// <summary>
        /// Imports synchronously, one chart per call, in input order. If an import throws, the loop
        /// stops and charts already passed to ImportChart are not rolled back here.
        /// </summary>
        [HttpPost]
        public void ImportCharts(ImportChartsRequest inputMessage)
        {
            if (inputMessage == null)
                throw new ArgumentNullException(nameof(inputMessage));
            if (inputMessage.Charts == null)
                throw new ArgumentNullException("charts");

            foreach (var chart in inputMessage.Charts)
            {
                // Null entries in the array are skipped rather than rejected, so a payload like
                // [c1, null, c2] imports two charts.
                if (!(chart is null))
                {
                    ChartActions.ImportChart(ExportHelper.Transform(chart));
                }
            }
        }

        #endregion

        #region Kpi Methods

        /// <summary>
        /// Mirrors ExportChartsByPackage: a synchronous KPI listing, then one sequential
        /// permissions fetch per KpiId, keeping listing order.
        /// </summary>
        [HttpGet]
        public async Task<KpiMessage[]> ExportKpisByPackage(Guid packageId)
        {
            TemplateKpiRequestResponse requestMessage = new TemplateKpiRequestResponse { PackageId = packageId, IncludeInherited = false };
            List<TemplateKpiMessage> kpiMessages = KpiActions.GetPackageKpis(requestMessage);

            var returningKpis = new List<KpiMessage>();
            foreach (var kpi in kpiMessages)
            {
                returningKpis.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.KpiActions)KpiActions).GetPackageKpiWithPermissions(kpi.KpiId)));
            }
            return returningKpis.ToArray();
        }

        /// <summary>
        /// Mirrors ExportChartsById for KPIs: input order is kept, duplicates repeat and an empty
        /// id list gives an empty array.
        /// </summary>
        [HttpPost]
        public async Task<KpiMessage[]> ExportKpisById(ExportKpisRequest inputMessage)
        {
            if (inputMessage == null)
                throw new ArgumentNullException(nameof(inputMessage));
            if (inputMessage.KpiIds == null)
                throw new ArgumentNullException("kpiIds");

            var returningKpis = new List<KpiMessage>();
            foreach (Guid kpiId in inputMessage.KpiIds)
            {
                returningKpis.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.KpiActions)KpiActions).GetPackageKpiWithPermissions(kpiId)));
            }
            return returningKpis.ToArray();
        }

        /// <summary>
        /// Unlike ImportCharts, the whole collection goes to a single ImportKpis call, so this
        /// method filters out no null entries.
        /// </summary>
        [HttpPost]
        public async Task ImportKpis(ImportKpisRequest inputMessage)
        {
            if (inputMessage == null)
                throw new ArgumentNullException(nameof(inputMessage));
            if (inputMessage.Kpis == null)
                throw new ArgumentNullException("kpis");

            await ((Fennorix.Web.Mvc.KpiActions)KpiActions).ImportKpis(inputMessage.Kpis);
        }

        #endregion

        #region View Methods


        /// <summary>
        /// Unlike the chart and KPI listings, the view listing is itself awaited. Views are keyed
        /// by ListId, which is the id passed to the permissions fetch.
        /// </summary>
        [HttpGet]
        public async Task<ViewMessage[]> ExportViewsByPackage(Guid packageId)
        {
            // SystemView = false is set in addition to IncludeInherited = false, so the listing
            // request excludes system views as well as inherited ones.
            TemplateViewRequestResponse requestMessage = new TemplateViewRequestResponse { PackageId = packageId, SystemView = false, IncludeInherited = false };
            List<TemplateViewMessage> views = await ((Fennorix.Web.Mvc.ViewActions)ViewActions).GetPackageViews(requestMessage);

            var returningViews = new List<ViewMessage>();
            foreach (TemplateViewMessage view in views)
            {
                returningViews.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.ViewActions)ViewActions).GetPackageViewWithPermissions(view.ListId)));
            }
            return returningViews.ToArray();
        }

        [HttpPost]
        public async Task<ViewMessage[]> ExportViewsById(ExportViewsRequest inputMessage)
        {
            if (inputMessage == null)
                throw new ArgumentNullException(nameof(inputMessage));
            if (inputMessage.ViewIds == null)
                throw new ArgumentNullException("viewIds");

            var returningViews = new List<ViewMessage>();
            foreach (Guid viewId in inputMessage.ViewIds)
            {
                returningViews.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.ViewActions)ViewActions).GetPackageViewWithPermissions(viewId)));
            }
            return returningViews.ToArray();
        }

        /// <summary>
        /// Passes the whole collection in one call, as ImportKpis does, with no per-item null
        /// filtering here.
        /// </summary>
        [HttpPost]
        public async Task ImportViews(ImportViewsRequest inputMessage)
        {
            if (inputMessage == null)
                throw new ArgumentNullException(nameof(inputMessage));
            if (inputMessage.Views == null)
                throw new ArgumentNullException("views");
            await ((Fennorix.Web.Mvc.ViewActions)ViewActions).ImportViews(inputMessage.Views);
        }

        #endregion

        #region Package Methods

        /// <summary>
        /// The package and, when recursive is true, its descendants are serialized by
        /// PackageActions; this method only forwards the two arguments.
        /// </summary>
        [HttpGet]
        public PackageMessage ExportPackage(Guid packageId, bool recursive)
        {
            return PackageActions.ExportPackage(packageId, recursive);
        }

        /// <summary>
        /// Returns the warnings from the import instead of failing on them, so the caller must
        /// inspect Warnings to learn about partial problems.
        /// </summary>
        [HttpPost]
        public ImportPackageResponse ImportPackage(PackageImportMessage importMessage)
        {
            if (importMessage == null)
                throw new ArgumentNullException(nameof(importMessage));
            if (importMessage.Package is null)
                throw new ArgumentNullException("package");

            // When Options is absent, defaults are updatePackageXpressions = false and
            // fixMissingReferences = true; when present, both come from it, including a false
            // FixMissingReferences. UpdateTemplateParameters feeds the value named
            // updatePackageXpressions.
            bool updatePackageXpressions, fixMissingReferences;
            if (importMessage.Options != null)
            {
                updatePackageXpressions = importMessage.Options.UpdateTemplateParameters;
                fixMissingReferences = importMessage.Options.FixMissingReferences;
            }
            else
            {
                updatePackageXpressions = false;
                fixMissingReferences = true;
            }

            var warnings = PackageActions.ImportPackage(importMessage.Package,
                importMessage.ParentPackageId, updatePackageXpressions, fixMissingReferences);

            var response = new ImportPackageResponse { Warnings = warnings };
            return response;
        }

        #endregion

        #region Organization Methods

        [HttpGet]
        public Fennorix.Export.Messages.Organization.OrganizationModelMessage ExportOrganizationNode(Guid nodeId)
        {
            return OrganizationActions.ExportOrganizationNode(nodeId);
        }

        [HttpPost]
        public ImportNodeResponse ImportOrganizationNode(OrganizationNodeImportMessage importMessage)
        {
            if (importMessage == null)
                throw new ArgumentNullException(nameof(importMessage));
            if (importMessage.OrganizationModel is null)
                throw new ArgumentNullException("organizationModel");

            // These two expressions give the same defaults as ImportPackage: with Options null,
            // fixMissingReferences is true and updateCalendars is false; otherwise both are read
            // from Options.
            bool fixMissingReferences = importMessage.Options == null || importMessage.Options.FixMissingReferences;
            bool updateCalendars = importMessage.Options != null && importMessage.Options.UpdateCalendars;

            var warnings = OrganizationActions.ImportOrganizationNode(importMessage.OrganizationModel,
                importMessage.ParentNodeId, fixMissingReferences, updateCalendars);

            var response = new ImportNodeResponse { Warnings = warnings };
            return response;
        }

        #endregion

        #region Link Methods

        /// <summary>
        /// The package's links form a tree. It is flattened first, and then each link is fetched
        /// again by Id for export, so the output lists every link at every depth, not only the
        /// roots.
        /// </summary>
        [HttpGet]
        public async Task<LinkMessage[]> ExportLinksByPackage(Guid packageId)
        {
            List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage> rootLinks = await ((Fennorix.Web.Mvc.LinkActions)WebLinkActions).GetPackageLinks(packageId);
            List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage> links = GetAllLinksAsList(rootLinks);

            var returningLinks = new List<LinkMessage>();
            foreach (var link in links)
            {
                returningLinks.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.LinkActions)WebLinkActions).GetPackageLinkMessage(link.Id)));
            }
            return returningLinks.ToArray();
        }

        /// <summary>
        /// Flattens depth-first, each parent before its descendants. Roots [A(children A1, A2), B]
        /// give [A, A1, A2, B]. Every ChildNodes must be a list, possibly empty, because foreach
        /// over null throws.
        /// </summary>
        private List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage> GetAllLinksAsList(List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage> links)
        {
            var linksList = new List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage>();
            foreach (var link in links)
            {
                linksList.Add(link);
                linksList.AddRange(GetAllLinksAsList(link.ChildNodes));
            }
            return linksList;
        }

        /// <summary>
        /// Exports the given link together with all of its descendants. The first fetch only
        /// supplies PackageId; the subtree is then located in that package's full link tree.
        /// </summary>
        [HttpGet]
        public async Task<LinkMessage[]> ExportLinksByParent(Guid parentLinkId)
        {
            Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage parentLink = await ((Fennorix.Web.Mvc.LinkActions)WebLinkActions).GetPackageLinkMessage(parentLinkId);
            List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage> childNodes = await GetChildNodes(parentLinkId, parentLink.PackageId);

            var returningLinks = new List<LinkMessage>();
            foreach (var link in childNodes)
            {
                returningLinks.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.LinkActions)WebLinkActions).GetPackageLinkMessage(link.Id)));
            }
            return returningLinks.ToArray();
        }

        /// <summary>
        /// Reloads the whole package tree and finds the parent by Id. The returned list starts with
        /// the parent itself, followed by its flattened subtree: parent P with children A(A1) and B
        /// gives [P, A, A1, B]. If no link matches, Find returns null and reading ChildNodes
        /// throws.
        /// </summary>
        private async Task<List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage>> GetChildNodes(Guid parentId, Guid packageId)
        {
            List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage> rootLinks = await ((Fennorix.Web.Mvc.LinkActions)WebLinkActions).GetPackageLinks(packageId);
            List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage> linksList = GetAllLinksAsList(rootLinks);
            Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage parentLink = linksList.Find(x => x.Id == parentId);

            var linksToImport = new List<Fennorix.BusinessLayer.Messages.Templates.PackageLinkMessage> { parentLink };
            linksToImport.AddRange(GetAllLinksAsList(parentLink.ChildNodes));

            return linksToImport;
        }

        /// <summary>
        /// An empty Links collection is a no-op. Otherwise every link is imported into the package
        /// of the first link, under ParentLinkId.
        /// </summary>
        [HttpPost]
        public async Task ImportLinks(LinksImportMessage importMessage)
        {
            if (importMessage == null)
                throw new ArgumentNullException(nameof(importMessage));
            if (importMessage.Links == null)
                throw new ArgumentNullException("links");

            if (importMessage.Links.Count() > 0)
            {
                Guid packageId = importMessage.Links.First().PackageId;
                await ((Fennorix.Web.Mvc.LinkActions)WebLinkActions).ImportLinks(importMessage.Links, importMessage.ParentLinkId, packageId);
            }
        }

        #endregion

        #region Dashboard

        /// <summary>
        /// Same two-phase pattern as the other package exports: a synchronous dashboard listing,
        /// then one sequential fetch per dashboard Id that also includes permissions and content.
        /// </summary>
        [HttpGet]
        public async Task<DashboardMessage[]> ExportDashboardsByPackage(Guid packageId)
        {
            CustomDashboardRequest requestMessage = new CustomDashboardRequest(packageId) { IncludeInherited = false };
            List<CustomDashboardMessage> dashboardMessages = DashboardActions.GetPackageCustomDashboards(requestMessage);

            var returningDashboards = new List<DashboardMessage>();
            foreach (var dashboard in dashboardMessages)
            {
                returningDashboards.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.DashboardActions)DashboardActions).GetPackageCustomDashboardWithPermissionsAndContent(dashboard.Id)));
            }
            return returningDashboards.ToArray();
        }

        /// <summary>
        /// Mirrors the other by-id exports: input order is kept, duplicates repeat and an empty
        /// list gives an empty array.
        /// </summary>
        [HttpPost]
        public async Task<DashboardMessage[]> ExportDashboardsById(ExportDashboardsRequest inputMessage)
        {
            if (inputMessage == null)
                throw new ArgumentNullException(nameof(inputMessage));
            if (inputMessage.DashboardIds == null)
                throw new ArgumentNullException("dashboardIds");

            var returningKpis = new List<DashboardMessage>();
            foreach (Guid dashboardId in inputMessage.DashboardIds)
            {
                returningKpis.Add(ExportHelper.Transform(await ((Fennorix.Web.Mvc.DashboardActions)DashboardActions).GetPackageCustomDashboardWithPermissionsAndContent(dashboardId)));
            }
            return returningKpis.ToArray();
        }

        /// <summary>
        /// Hands the whole collection to one ImportDashboards call, with no per-item null filtering
        /// here.
        /// </summary>
        [HttpPost]
        public async Task ImportDashboards(ImportDashboardsMessage inputMessage)
        {
            if (inputMessage == null)
                throw new ArgumentNullException(nameof(inputMessage));
            if (inputMessage.Dashboards == null)
                throw new ArgumentNullException("dashboards");

            await ((Fennorix.Web.Mvc.DashboardActions)DashboardActions).ImportDashboards(inputMessage.Dashboards);
        }

        #endregion
    }
}
