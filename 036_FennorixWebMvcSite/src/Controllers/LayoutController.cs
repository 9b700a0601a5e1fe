/*
 * Serves the data that the site layout loads from script: a JavaScript table of localized strings,
 * JSON menus of views, charts, KPIs, dashboards, links and work queues, the configured menu items,
 * a task count, logo images, the cookie policy view and an icon search. Most menu actions build
 * JSON by joining strings. BuildMenuItem turns each item into {"li":"<a ...>"}, each item gets a
 * trailing comma, the last comma is stripped when the list is non-empty, and the array is wrapped
 * in {"items":[...]}. Link trees recurse through LoadLinks, which drops an item's closing brace so
 * it can append a "ul" array of children.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Threading.Tasks;

using Fennorix.Web.Mvc.Models;
using Fennorix.Shared.Mvc.Site.Models;

using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.Common;
using Fennorix.Web.Mvc.Site.Helpers;
using Fennorix.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc;
using Fennorix.BusinessLayer.Models;
using Fennorix.Web.Mvc.Site.Configuration;
using Fennorix.BusinessLayer.Messages.Packages;
using Fennorix.Shared.Attributes.General;
using Fennorix.Export;
using Fennorix.Shared.Mvc.Site.Helpers;
using Qframework.Web.Shared.Resources;
using Fennorix.Web.Mvc.Site.Models;
using Newtonsoft.Json;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    /// <summary>
    /// With read-only session state, several layout requests from one session, such as the separate
    /// menu loads, can run at once instead of queuing for the exclusive session lock.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class LayoutController : FennorixController
    {
        #region Resources

        /// <summary>
        /// Returns script that fills a global Resources object with one property per localized
        /// string, so client code can read text by resource key in the current UI culture.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult Resources()
        {
            IndentedStringBuilder result = new IndentedStringBuilder();

            result.AppendLine("var Resources = { };");

            // Sets are written in this order, and a later assignment replaces an earlier one. A
            // key present in both the Common set and the shared site set therefore ends with the
            // shared site value.
            AddResourceSet(result, Common.Properties.Resources.ResourceManager);
            AddResourceSet(result, Web.Mvc.Site.Properties.Resources.ResourceManager);
            AddResourceSet(result, Qframework.Web.Mvc.Properties.Resources.ResourceManager);
            AddResourceSet(result, Qframework.Web.Shared.Resources.Properties.Resources.ResourceManager);
            AddResourceSet(result, Shared.Mvc.Site.Properties.Resources.ResourceManager);

            // These come after every set, so they replace any same-named keys the sets wrote.
            result.AppendLine("Resources.True= \"" + HttpUtility.JavaScriptStringEncode(Qframework.Common.Properties.Resources.True) + "\";");
            result.AppendLine("Resources.False= \"" + HttpUtility.JavaScriptStringEncode(Qframework.Common.Properties.Resources.False) + "\";");

            // The output depends on the current UI culture, so this header tells caches to keep a
            // separate copy for each Accept-Language value.
            Response.AddHeader("Vary", "Accept-Language");

            return JavaScript(result.ToString());
        }

        /// <summary>
        /// Appends one assignment line for every entry in the set chosen for the current UI
        /// culture. With tryParents true, a culture that has no resources of its own falls back to
        /// its parent or neutral culture. The returned set holds only that one culture's entries
        /// and is not merged with its parents.
        /// </summary>
        private void AddResourceSet(IndentedStringBuilder result, ResourceManager resourceManager)
        {
            ResourceSet resourceSet = resourceManager.GetResourceSet(System.Threading.Thread.CurrentThread.CurrentUICulture, true, true);
            foreach (DictionaryEntry resource in resourceSet)
            {
                // Keys are written unchanged as property names. Values go through ToString and
                // JavaScriptStringEncode, so quotes and line breaks inside the text cannot end the
                // double-quoted literal.
                result.AppendLine("Resources." + resource.Key + " = \"" + HttpUtility.JavaScriptStringEncode(resource.Value.ToString()) + "\";");
            }
        }

        #endregion

        #region Menus and Trees

        /// <summary>
        /// Returns the root package's views as JSON menu items linking to Views/ShowView, or
        /// {"items":[]} when the package has none.
        /// </summary>
        [HttpGet]
        public async Task<ContentResult> GetViewsMenu()
        {
            Guid packageGuid = CommonsHelper.GetRootPackageId();
            string menu = "{\"items\":[";

            List<TemplateViewModel> views = await NavigationActions.GetPackageViewsForMenu(packageGuid);

            // BuildViewTypeMenuItem already strips its own trailing comma. The comma added here is
            // removed again below, so only a non-empty list is touched.
            if (views.Count > 0)
            {
                menu += BuildViewTypeMenuItem(views, "ShowView") + ",";
            }

            // Remove last comma
            menu = views.Count > 0 ? menu.Remove(menu.Length - 1, 1) : menu;
            menu += "]}";

            return Content(menu, "application/json");
        }

        /// <summary>
        /// Same shape as GetViewsMenu, but for charts, with items linking to Chart/Display.
        /// </summary>
        [HttpGet]
        public async Task<ContentResult> GetChartsMenu()
        {
            Guid packageGuid = CommonsHelper.GetRootPackageId();
            string menu = "{\"items\":[";

            List<SimpleChartModel> charts = await NavigationActions.GetPackageChartsForMenu(packageGuid);

            if (charts.Count > 0)
            {
                menu += BuildChartTypeMenuItem(charts, "Display") + ",";
            }

            // Remove last comma
            menu = charts.Count > 0 ? menu.Remove(menu.Length - 1, 1) : menu;
            menu += "]}";

            return Content(menu, "application/json");
        }

        /// <summary>
        /// Same shape as GetViewsMenu, but for KPIs, with items linking to Kpi/Display.
        /// </summary>
        [HttpGet]
        public async Task<ContentResult> GetKpisMenu()
        {
            Guid packageGuid = CommonsHelper.GetRootPackageId();
            string menu = "{\"items\":[";


            List<SimpleKpiModel> kpis = await NavigationActions.GetPackageKpisForMenu(packageGuid);


            if (kpis.Count > 0)
            {
                menu += BuildKpiTypeMenuItem(kpis, "Display") + ",";
            }

            // Remove last comma
            menu = kpis.Count > 0 ? menu.Remove(menu.Length - 1, 1) : menu;
            menu += "]}";

            return Content(menu, "application/json");
        }

        /// <summary>
        /// Gets the Dashboards menu.
        /// </summary>
        /// <returns>The Dashboards menu.</returns>
        [HttpGet]
        public async Task<ContentResult> GetDashboardsMenu()
        {
            Guid packageGuid = CommonsHelper.GetRootPackageId();
            string menu = "{\"items\":[";

            List<SimpleDashboardModel> dashboards = await NavigationActions.GetPackageDashboardsForMenu(packageGuid);


            // Each item is followed by a comma. The comma after the last item is stripped below
            // only when the list is non-empty, so an empty list gives {"items":[]}.
            foreach (SimpleDashboardModel item in dashboards)
            {
                // isPersonal tells the Display action which kind of dashboard the id
                // belongs to.
                string url = Url.Action("Display", "Dashboard", new { dashboardId = item.Id, isPersonal = item.IsPersonal });

                menu += BuildMenuItem(item.Name, item.Description, url, "_self");
                menu += ",";

            }

            // Remove last comma
            menu = dashboards.Count > 0 ? menu.Remove(menu.Length - 1, 1) : menu;
            menu += "]}";

            return Content(menu, "application/json");
        }

        /// <summary>
        /// Returns the package links as a nested menu: top-level items are built here and their
        /// children are built by LoadLinks.
        /// </summary>
        [HttpGet]
        public async Task<ContentResult> GetLinksMenu()
        {
            string menu = "{\"items\":[";
            List<PackageLinkModel> links = await NavigationActions.GetPackageLinksForMenu();

            // The left part holds scheme, host and port, and Url.Action supplies the site path
            // with an empty tenant. Relative link URLs are appended to this without adding a
            // separator; for example, "Reports/List" becomes basePath + "Reports/List".
            string basePath = Request.Url.GetLeftPart(UriPartial.Authority) + Url.Action("Index", "Home", new { tenant = "" });

            foreach (PackageLinkModel packageLink in links)
            {
                // System links ignore their stored name and URL and take both from LayoutHelper by
                // link type. This changes the model objects in place.
                if (packageLink.IsSystemLink)
                {
                    packageLink.Name = LayoutHelper.GetMenuItemName(packageLink.Type);
                    packageLink.Url = LayoutHelper.GetMenuItemUrl(packageLink.Type);
                }

                string url = string.Empty;
                if (!string.IsNullOrEmpty(packageLink.Url))
                {
                    // An empty URL stays empty, so BuildMenuItem renders a folder item. A URL
                    // starting with "http" in any case, which covers "https", or equal to "#" is
                    // used as is. Any other URL is made absolute with basePath.
                    if (!packageLink.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase) && packageLink.Url != "#")
                    {
                        url = basePath + packageLink.Url;
                    }
                    else
                    {
                        url = packageLink.Url;
                    }
                }

                // Links open in a new window unless they name their own target.
                string target = string.IsNullOrEmpty(packageLink.Target) ? "_blank" : packageLink.Target;

                // For a parent item, the entry's final "}" is dropped, and ,"ul":[children]} is
                // added, giving {"li":"...","ul":[...]}.
                menu += BuildMenuItem(packageLink.Name, packageLink.Description, url, target, packageLink.ChildNodes.Count > 0);
                if (packageLink.ChildNodes.Count > 0)
                {
                    menu = menu.Remove(menu.Length - 1, 1);
                    menu += ",\"ul\":[";
                    menu += LoadLinks(packageLink.ChildNodes, basePath);
                    menu += "]}";
                }
                menu += ",";

            }

            // Remove last comma
            menu = links.Count > 0 ? menu.Remove(menu.Length - 1, 1) : menu;
            menu += "]}";

            return Content(menu, "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetMyWorkQueues()
        {
            string workQueueStructureMenu = "{";
            workQueueStructureMenu += "\"items\":[";

            // Requests the root node's children for the Use work-queue operation, leaving out
            // disabled nodes.
            List<OrganizationNodeRequestResponse> orgNodeList = await new OrganizationInfo(SessionManager).GetOrganizationNodeList(new OrganizationNodeChildrenRequest(OrganizationNodeChildrenRequest.RootNodeId, WorkQueueOperation.Use.ToString(), true) { IncludeDisabledNodes = false });
            // Only valid nodes that are work queues remain. The comma strip below tests the count
            // after this filter, which matches the number of items written.
            orgNodeList.RemoveAll((node) => !node.IsWorkQueue || !node.IsValid());

            // Items are sorted by name, and each links to WorkQueue/ShowWorkQueue with its node
            // id.
            foreach (OrganizationNodeRequestResponse child in orgNodeList.OrderBy(c => c.Name).ToList())
            {
                string url = Url.Action("ShowWorkQueue", "WorkQueue", new { nodeId = child.NodeId });
                workQueueStructureMenu += BuildMenuItem(child.Name, child.Description, url, "_self") + ",";
            }

            // Remove last comma
            workQueueStructureMenu = orgNodeList.Count > 0 ? workQueueStructureMenu.Remove(workQueueStructureMenu.Length - 1, 1) : workQueueStructureMenu;
            workQueueStructureMenu += "]";

            workQueueStructureMenu += "}";

            return Content(workQueueStructureMenu, "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetMyTasksCount()
        {
            string menu;
            int myTaskCount = await NavigationActions.GetMyTasksCount();

            // The count is written as a JSON string, not a number; for example, 7 gives
            // {"myTasksCount":"7"}.
            menu = "{\"myTasksCount\":\"" + myTaskCount + "\"}";

            return Content(menu, "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetMenuConfiguration()
        {
            // Unlike the other menus, these models are serialized whole instead of being turned
            // into HTML fragments. Each item and all its children get defaults filled in first.
            List<MenuItemModel> response = await NavigationActions.GetMenuItems();
            foreach (MenuItemModel menuItem in response)
            {
                FillMenuItemDefaultValues(menuItem);
            }
            string result = GlobalizationHelper.SerializeJson<List<MenuItemModel>>(response);

            return Content(result, "application/json");
        }

        /// <summary>
        /// Changes the item in place, then recurses into its ChildItems, so the whole tree is
        /// filled before serialization.
        /// </summary>
        private void FillMenuItemDefaultValues(MenuItemModel menuItem)
        {
            // For every type except Custom, the URL is always replaced by the type's URL from
            // LayoutHelper. The name is filled only when empty, and never for a Divider.
            if (menuItem.Type != PackageLinkType.Custom)
            {
                menuItem.Url = LayoutHelper.GetMenuItemUrl(menuItem.Type);

                if (menuItem.Type != PackageLinkType.Divider)
                {
                    if (string.IsNullOrEmpty(menuItem.Name))
                    {
                        menuItem.Name = LayoutHelper.GetMenuItemName(menuItem.Type);
                    }
                }
            }

            // Relative URLs get the same site base as in GetLinksMenu; for example, "Tasks/Index"
            // becomes basePath + "Tasks/Index". "http…" URLs, "#" and "#0" stay unchanged, and an
            // empty URL stays empty.
            if (!string.IsNullOrEmpty(menuItem.Url))
            {
                bool isAbsoluteUrl = menuItem.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase);
                if (!isAbsoluteUrl && menuItem.Url != "#" && menuItem.Url != "#0")
                {
                    string basePath = Request.Url.GetLeftPart(UriPartial.Authority) + Url.Action("Index", "Home", new { tenant = "" });
                    menuItem.Url = basePath + menuItem.Url;
                }
            }

            if (menuItem.Icon == null)
            {
                // A missing icon is created so the CSS class can still be set.
                menuItem.Icon = new IconItemBaseModel();
            }

            // The CSS class is always recomputed from the icon name, so any stored class is
            // replaced.
            menuItem.Icon.CssClass = LayoutHelper.GetIconCssClassByName(menuItem.Icon.Name);

            foreach (MenuItemModel childMenuItem in menuItem.ChildItems)
            {
                FillMenuItemDefaultValues(childMenuItem);
            }
        }

        #endregion

        #region Logo

        /// <summary>
        /// The logo endpoints read a public system parameter holding JSON with "base64" and "type"
        /// entries. The image bytes are decoded from base64 and returned with "type" as the content
        /// type. This one passes no tenant id.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<FileContentResult> GetSiteLogo()
        {
            String json = await SecurityActions.GetPublicSystemParameter("TaskLogo");
            Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            byte[] buffer = Convert.FromBase64String(data["base64"]);
            return File(buffer, data["type"]);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<FileContentResult> GetLogo(Guid? tenantId = null)
        {
            // Passes the tenant id through unchanged; null is the default when the query string
            // has none.
            String json = await SecurityActions.GetPublicSystemParameter("Logo", tenantId);
            Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            byte[] buffer = Convert.FromBase64String(data["base64"]);
            return File(buffer, data["type"]);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<FileContentResult> GetSiteMiniLogo(Guid? tenantId = null)
        {
            // Same as GetLogo, but reads the "TaskMiniLogo" parameter.
            String json = await SecurityActions.GetPublicSystemParameter("TaskMiniLogo", tenantId);
            Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            byte[] buffer = Convert.FromBase64String(data["base64"]);
            return File(buffer, data["type"]);
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<FileContentResult> GetMiniLogo(Guid? tenantId = null)
        {
            // Same as GetLogo, but reads the "MiniLogo" parameter.
            String json = await SecurityActions.GetPublicSystemParameter("MiniLogo", tenantId);
            Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            byte[] buffer = Convert.FromBase64String(data["base64"]);
            return File(buffer, data["type"]);
        }

        #endregion

        #region CookiePolicyPage

        [HttpGet]
        [AllowAnonymous]
        public ActionResult CookiePolicy()
        {
            return View();
        }

        #endregion

        #region Icons

        /// <summary>
        /// Returns list of valid icons.
        /// </summary>
        /// <param name="search">Search field.</param>
        /// <param name="count">Count of result items.</param>
        [HttpGet]
        public async Task<ContentResult> GetIcons(string search = "", int count = 50)
        {
            // Search text and count are passed straight to NavigationActions.GetIcons, and its
            // result is serialized with Newtonsoft.
            var icons = NavigationActions.GetIcons(search, count);
            return Content(Newtonsoft.Json.JsonConvert.SerializeObject(icons), "application/json");
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Applies the same system-link, URL and target rules as GetLinksMenu and returns only the
        /// comma-joined entries, without brackets. For example, link A with child B gives
        /// {"li":"&lt;A&gt;","ul":[{"li":"&lt;B&gt;"}]}. Recursion goes as deep as the ChildNodes
        /// tree, and an empty list returns an empty string.
        /// </summary>
        private string LoadLinks(List<PackageLinkModel> links, string basePath)
        {
            string childNodes = string.Empty;

            foreach (PackageLinkModel link in links)
            {
                if (link.IsSystemLink)
                {
                    link.Name = LayoutHelper.GetMenuItemName(link.Type);
                    link.Url = LayoutHelper.GetMenuItemUrl(link.Type);
                }

                string url = string.Empty;
                if (!string.IsNullOrEmpty(link.Url))
                {
                    if (!link.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase) && link.Url != "#")
                    {
                        url = basePath + link.Url;
                    }
                    else
                    {
                        url = link.Url;
                    }
                }

                string target = string.IsNullOrEmpty(link.Target) ? "_blank" : link.Target;

                childNodes += BuildMenuItem(link.Name, link.Description, url, target, link.ChildNodes.Count > 0);
                if (link.ChildNodes.Count > 0)
                {
                    childNodes = childNodes.Remove(childNodes.Length - 1, 1);
                    childNodes += ",\"ul\":[";
                    childNodes += LoadLinks(link.ChildNodes, basePath);
                    childNodes += "]}";
                }
                childNodes += ",";

            }

            // Remove last comma
            childNodes = links.Count > 0 ? childNodes.Remove(childNodes.Length - 1, 1) : childNodes;
            return childNodes;
        }

        /// <summary>
        /// Returns the views' entries joined by commas, without a trailing comma, or an empty
        /// string for an empty list. isPersonal is true when the view's ListOwner is a non-empty
        /// Guid.
        /// </summary>
        private string BuildViewTypeMenuItem(List<TemplateViewModel> selectedViews, string action)
        {
            string views = string.Empty;

            if (selectedViews.Count > 0)
            {
                foreach (TemplateViewModel selectedView in selectedViews)
                {
                    string url = Url.Action(action, "Views", new { viewId = selectedView.ListId, isPersonal = selectedView.ListOwner != Guid.Empty });

                    views += BuildMenuItem(selectedView.Name, selectedView.Description, url, "_self");
                    views += ",";
                }

                // remove last comma
                views = views.Remove(views.Length - 1, 1);
            }

            return views;
        }

        /// <summary>
        /// Same as BuildViewTypeMenuItem for charts; isPersonal is true when ChartOwner is
        /// non-empty.
        /// </summary>
        private string BuildChartTypeMenuItem(List<SimpleChartModel> selected, string action)
        {
            string views = string.Empty;

            if (selected.Count > 0)
            {
                foreach (SimpleChartModel selectedItem in selected)
                {
                    string url = Url.Action(action, "Chart", new { chartId = selectedItem.Id, isPersonal = selectedItem.ChartOwner != Guid.Empty });

                    views += BuildMenuItem(selectedItem.Name, selectedItem.Description, url, "_self");
                    views += ",";
                }

                // remove last comma
                views = views.Remove(views.Length - 1, 1);
            }

            return views;
        }

        /// <summary>
        /// Same as BuildViewTypeMenuItem for KPIs; isPersonal is true when KpiOwner is non-empty.
        /// </summary>
        private string BuildKpiTypeMenuItem(List<SimpleKpiModel> selected, string action)
        {
            string views = string.Empty;

            if (selected.Count > 0)
            {
                foreach (SimpleKpiModel selectedItem in selected)
                {
                    string url = Url.Action(action, "Kpi", new { kpiId = selectedItem.Id, isPersonal = selectedItem.KpiOwner != Guid.Empty });

                    views += BuildMenuItem(selectedItem.Name, selectedItem.Description, url, "_self");
                    views += ",";
                }

                // remove last comma
                views = views.Remove(views.Length - 1, 1);
            }

            return views;
        }

        /// <summary>
        /// Returns one {"li":"&lt;a ...&gt;"} entry with the anchor HTML inside a JSON string.
        /// Name, description, URL and target are HTML-encoded, and single quotes are used for attributes so
        /// they need no JSON escaping. An empty URL gives a folder item linking to "#". A parent
        /// with a link has no tooltip or target, and the last "}" of its result is what callers
        /// strip in order to add children.
        /// </summary>
        internal static string BuildMenuItem(string name, string description, string url, string target = "_self", bool isParentWithLink = false)
        {
            // A folder item keeps its tooltip. It shows the expand arrow only when it has
            // children.
            if (string.IsNullOrEmpty(url))
            {
                return "{\"li\":\"<a href='#' data-toggle='tooltip' title='" + HttpUtility.HtmlEncode(description) + "'><i class='fa fa-folder-o'></i>" + HttpUtility.HtmlEncode(name) + (isParentWithLink ? "<i class='fa fa-angle-left pull-right'></i>" : "") + "</a>\"}";
            }

            // A plain link carries a tooltip and target, and uses a circle icon.
            if (!isParentWithLink)
            {
                return "{\"li\":\"<a href='" + HttpUtility.HtmlEncode(url) + "' data-toggle='tooltip' title='" + HttpUtility.HtmlEncode(description) + "' target='" + HttpUtility.HtmlEncode(target) + "' ><i class='fa fa-circle'></i>" + HttpUtility.HtmlEncode(name) + "</a>\"}";
            }
            else
            {
                // The name sits in a qlink span followed by the expand arrow. The result ends with
                // exactly one "}", which is the brace callers replace when adding the "ul" array.
                return "{\"li\":\"<a href='" + HttpUtility.HtmlEncode(url) + "'><i class='fa fa-circle'></i><span class='qlink'>" + HttpUtility.HtmlEncode(name) + "</span><i class='fa fa-angle-left pull-right'></i></a>\"}";
            }
        }

        #endregion
    }
}
