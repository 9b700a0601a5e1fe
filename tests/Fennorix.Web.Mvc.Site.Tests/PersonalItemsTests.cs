/*
 * These tests drive the portal over HTTP as the administrator and check its menus, list pages and
 * dashboard pages by matching strings in the returned HTML or JSON. Each test opens its own
 * browser from Portal.NewBrowser and logs on first, so cookies never cross tests. Item names carry
 * a fresh Guid, so a match cannot hit rows left by earlier runs. NewPersonalDashboard is shared:
 * it creates a dashboard and reads the new id back from the dashboards menu, and later Save and
 * Display requests need that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    /// <summary>
    /// The user's own KPIs and dashboards in the menus, a dashboard's items, the Home link, the role forms' operations and the
    /// user's own view, chart, KPI and dashboard deleted.
    /// </summary>
    public class PersonalItemsTests
    {
        private const string MyTasksViewId = "7f04bb9f-b599-4e09-a1e7-66a29027d4b7";

        /// <summary>
        /// Sends the form URL-encoded and blocks on the reply, returning the body whatever the
        /// status; the browser does not follow redirects, so a redirect answer comes back as its
        /// own body.
        /// </summary>
        private static string Post(HttpClient browser, string url, Dictionary<string, string> form)
        {
            return browser.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Edit gives back no id the test reads, so the dashboard is found again by its exact name
        /// in the menu.
        /// </summary>
        private static string NewPersonalDashboard(HttpClient browser, string name)
        {
            Post(browser, "Dashboard/Edit", new Dictionary<string, string> { { "Name", name }, { "PackageId", Database.RootPackageId }, { "MemberId", Database.AdministratorId }, { "Layout", "TwoColumns" } });
            // Each entry of "items" holds an "li" HTML fragment; matching ">name</a>" takes only
            // an anchor whose whole text is the name, not one that merely starts with it.
            var item = (string)((JArray)JObject.Parse(browser.GetStringAsync("Layout/GetDashboardsMenu").Result)["items"]).Select(i => i["li"]).FirstOrDefault(li => ((string)li).Contains(">" + name + "</a>"));
            // Null here means the dashboard was not saved or is not in the menu.
            Assert.NotNull(item);
            // The group takes only hex digits and hyphens, so it stops at the next '&' or quote;
            // for example "dashboardId=ab-12&isPersonal=True" yields "ab-12".
            return Regex.Match(item, "dashboardId=([0-9a-f-]+)").Groups[1].Value;
        }

        [Fact]
        public void APersonalKpiAndAPersonalDashboardAreListedInTheirMenus()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                string kpi = "Mine " + Guid.NewGuid().ToString("N");
                // Here the KPI is posted as JSON with IsPersonal true; the other test posts a KPI
                // as a form.
                var body = "{\"Name\":\"" + kpi + "\",\"KpiType\":\"CurrentFlows\",\"IsPersonal\":true,\"PackageId\":\"" + Database.RootPackageId + "\",\"Formula\":{\"Operation\":\"Count\"}}";
                browser.PostAsync("Kpi/Edit", new StringContent(body, Encoding.UTF8, "application/json")).Wait();

                var menu = JObject.Parse(browser.GetStringAsync("Layout/GetKpisMenu").Result);
                // The KPI's menu link must also carry isPersonal=True.
                Assert.Contains((JArray)menu["items"], i => ((string)i["li"]).Contains(">" + kpi + "</a>") && ((string)i["li"]).Contains("isPersonal=True"));
                NewPersonalDashboard(browser, "Board " + Guid.NewGuid().ToString("N"));
            }
        }

        [Fact]
        public void AViewItemSavedOnADashboardShowsOnIt()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                string name = "Board " + Guid.NewGuid().ToString("N"), id = NewPersonalDashboard(browser, name);
                // Items.Index lists the index "0", so the Items[0].* fields bind as one dashboard
                // item that points at the MyTasksViewId view.
                Post(browser, "Dashboard/Save", new Dictionary<string, string>
                {
                    { "Id", id }, { "PackageId", Database.RootPackageId }, { "MemberId", Database.AdministratorId }, { "Name", name }, { "Layout", "TwoColumns" },
                    { "Items.Index", "0" }, { "Items[0].Id", Guid.NewGuid().ToString() }, { "Items[0].ItemType", "View" }, { "Items[0].ViewId", MyTasksViewId }, { "Items[0].IsPersonal", "False" }
                });

                Assert.Contains("ViewId=" + MyTasksViewId, browser.GetStringAsync("Dashboard/Display?isPersonal=true&dashboardId=" + id).Result);
            }
        }

        /// <summary>
        /// A GET of the delete address that each list's link gives (as a link or an image of another site would ask it) deletes
        /// nothing; a DELETE of it deletes the item.
        /// </summary>
        [Fact]
        public void AViewAChartAKpiAndADashboardAreDeletedByADeleteAndNotByAGet()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                string name = "Deleted " + Guid.NewGuid().ToString("N");
                // The index value need not start at zero; "4" binds the single Columns[4] entry.
                Post(browser, "Views/Edit", new Dictionary<string, string>
                {
                    { "PackageId", Database.RootPackageId }, { "ListType", "MyTasks" }, { "IsPersonal", "true" }, { "Name", name }, { "PageSize", "10" },
                    { "Columns.Index", "4" }, { "Columns[4].Id", "TaskName" }, { "Columns[4].Name", "Task" }
                });
                Post(browser, "Chart/Edit", new Dictionary<string, string>
                {
                    { "PackageId", Database.RootPackageId }, { "ChartType", "TaskDoughnutChart" }, { "IsPersonal", "true" }, { "Name", name },
                    { "GraphicType", "ClusteredColumn" }, { "Aggregation", "Distinct" }, { "Measure.Id", "FlowStepToId" }, { "Dimensions[0].Id", "TaskName" },
                    { "Columns.Index", "0" }, { "Columns[0].Id", "TaskName" }
                });
                Post(browser, "Kpi/Edit", new Dictionary<string, string> { { "Name", name }, { "KpiType", "CurrentFlows" }, { "IsPersonal", "true" }, { "PackageId", Database.RootPackageId } });
                NewPersonalDashboard(browser, name);
                string[] lists = { "Views/All", "Chart/Index", "Kpi/Index", "Dashboard/Index" };
                // For each list page, the regex finds the link whose text is the item name and
                // captures its query string. HtmlDecode turns "&amp;" into "&", and the query is
                // then joined to that controller's Delete action. For example,
                // "/Kpi/Edit?id=1&amp;isPersonal=True">name<" gives
                // "Kpi/Delete?id=1&isPersonal=True". If no link matches, the address is just
                // "Kpi/Delete?", and the next assertion fails.
                var deletes = lists.Select(list => list.Split('/')[0] + "/Delete?"
                    + WebUtility.HtmlDecode(Regex.Match(browser.GetStringAsync(list).Result, "/" + list.Split('/')[0] + "/\\w+\\?([^\"]+)\">" + name + "<").Groups[1].Value)).ToList();
                Assert.All(deletes, delete => Assert.Contains("isPersonal=True", delete));

                // The GET replies are ignored; only the lists read afterwards show whether
                // anything was deleted.
                deletes.ForEach(delete => browser.GetAsync(delete).Wait());
                Assert.All(lists, list => Assert.Contains(">" + name + "</a>", browser.GetStringAsync(list).Result));
                // Each DELETE must answer JSON whose "Result" is "OK" before the lists are read
                // again.
                Assert.All(deletes, delete => Assert.Equal("OK", (string)JObject.Parse(browser.DeleteAsync(delete).Result.Content.ReadAsStringAsync().Result)["Result"]));
                Assert.All(lists, list => Assert.DoesNotContain(">" + name + "</a>", browser.GetStringAsync(list).Result));
            }
        }

        [Fact]
        public void TheHomeLinkOpensTheHomeDashboardAndTheToolRolesFormListsTheToolsOperations()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // One page, the tool settings form, is enough to check both the Home link and the
                // tool roles' operations.
                string page = browser.GetStringAsync("Settings/ManageToolSettings").Result;

                // The href is HTML-encoded in the page, so the query separator appears as "&amp;".
                Assert.Contains("href=\"/Dashboard/Display?dashboardId=00000000-0000-0000-0000-000000000001&amp;isPersonal=False\">Home</a>", page);
                Assert.Contains("data-operations=\"ManageSecurity,Qops\"", page);
            }
        }
    }
}
