using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    /// <summary>
    /// The portal's pages as their forms post them (form fields, not JSON) and as their links open them.
    /// </summary>
    public class PortalPagesTests
    {
        /// <summary>
        /// Id of the shared My tasks view that the home dashboard must link to; read here with
        /// IsPersonal=false.
        /// </summary>
        private const string MyTasksViewId = "7f04bb9f-b599-4e09-a1e7-66a29027d4b7";

        [Fact]
        public void ANewViewPostedByItsFormIsSavedAndOneWithoutANameIsRefusedWithTheSitesMessage()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // A fresh name per run, so the menu check finds this run's view and not one left
                // behind by an earlier run.
                string name = "Form view " + Guid.NewGuid().ToString("N");
                // Columns.Index lists the indexes the MVC binder reads, so the single column can
                // sit at index 4 instead of 0.
                var fields = new Dictionary<string, string>
                {
                    { "PackageId", Database.RootPackageId }, { "ListType", "MyTasks" }, { "IsPersonal", "true" }, { "Name", "" }, { "PageSize", "10" },
                    { "Columns.Index", "4" }, { "Columns[4].Id", "TaskName" }, { "Columns[4].Name", "Task" }
                };
                // The same fields are posted twice: first with an empty Name, then with the name
                // filled in.
                var refused = Post(browser, "Views/Edit", fields);
                fields["Name"] = name;
                var saved = Post(browser, "Views/Edit", fields);

                // JObject's indexer is case-sensitive; the refusal is read under "result" and
                // "message", the save under "Result".
                Assert.Equal("Error", (string)refused["result"]);
                Assert.Contains("NameRequired", (string)refused["message"]);
                Assert.Equal("OK", (string)saved["Result"]);
                Assert.Contains(name, browser.GetStringAsync("Layout/GetViewsMenu").Result);
            }
        }

        [Fact]
        public void TheChartsMenuLinksAChartPostedByItsFormToItsPage()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                string name = "Form chart " + Guid.NewGuid().ToString("N");
                var saved = Post(browser, "Chart/Edit", new Dictionary<string, string>
                {
                    { "PackageId", Database.RootPackageId }, { "ChartType", "TaskDoughnutChart" }, { "IsPersonal", "true" }, { "Name", name },
                    { "GraphicType", "ClusteredColumn" }, { "Aggregation", "Distinct" }, { "Measure.Id", "FlowStepToId" }, { "Dimensions[0].Id", "TaskName" },
                    { "Columns.Index", "0" }, { "Columns[0].Id", "TaskName" }
                });
                Assert.Equal("OK", (string)saved["Result"]);

                var menu = (JArray)JObject.Parse(browser.GetStringAsync("Layout/GetChartsMenu").Result)["items"];
                // The li is HTML holding a single-quoted href. Its URL is HTML-encoded there (for
                // example, "&amp;" between parameters), so it is decoded before the request. First
                // throws if no item holds the name.
                string link = WebUtility.HtmlDecode(Regex.Match((string)menu.First(i => ((string)i["li"]).Contains(name))["li"], "href='([^']+)'").Groups[1].Value);
                // The link is root-relative. Trimming the leading "/" resolves it under the
                // browser's BaseAddress instead of the host root.
                var page = browser.GetAsync(link.TrimStart('/')).Result;

                Assert.Equal(HttpStatusCode.OK, page.StatusCode);
                Assert.Contains(name, page.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void TheHomeDashboardsViewOfMyTasksPagesOnAndGivesEachRowItsTasksIds()
        {
            // Two tasks with identical names, so only their ids tell the rows apart.
            var first = Database.AddTemplateWithATask("Paged template", "Paged task");
            var second = Database.AddTemplateWithATask("Paged template", "Paged task");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                string home = browser.GetStringAsync("Dashboard/Display?dashboardId=00000000-0000-0000-0000-000000000001&isPersonal=False").Result;
                // One row per request (Limit=1). Single fails if a page holds no row or more than
                // one.
                Func<int, JObject> page = offset => (JObject)JObject.Parse(browser.GetStringAsync("Views/GetViewData?ViewId=" + MyTasksViewId + "&IsPersonal=false&Offset=" + offset + "&Limit=1").Result)["Rows"].Single();
                var rows = new[] { page(0), page(1) };

                Assert.Contains("ViewId=" + MyTasksViewId, home);
                // Offsets 0 and 1 must give different tasks, which shows the offset moves the
                // window.
                Assert.NotEqual((string)rows[0]["FlowStepToId"], (string)rows[1]["FlowStepToId"]);
                // Limit=1000 reads the list in one page. The two added tasks together must count
                // exactly 2.
                Assert.Equal(2, JObject.Parse(browser.GetStringAsync("Views/GetViewData?ViewId=" + MyTasksViewId + "&IsPersonal=false&Limit=1000").Result)["Rows"]
                    .Count(r => (string)r["FlowStepToId"] == first.StepTo || (string)r["FlowStepToId"] == second.StepTo));
            }
        }

        [Fact]
        public void AFlowsPagesShowItsDataAndThreadsAndTakeAFile()
        {
            var task = Database.AddTemplateWithATask("Template " + Guid.NewGuid().ToString("N"), "Look");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var allData = browser.GetAsync("Flow/DisplayAllData?flowId=" + task.Flow).Result;
                string flow = browser.GetStringAsync("CustomForms/Flow/Display?flowId=" + task.Flow).Result;
                string threads = browser.GetStringAsync("Flow/DisplayThreads?flowId=" + task.Flow).Result;

                Assert.Equal(HttpStatusCode.OK, allData.StatusCode);
                // The flow's form must offer a file input named "file", which is how it takes a
                // file.
                Assert.Contains("type=\"file\" name=\"file\"", flow);
                Assert.Contains("DisplayHistory?flowId=" + task.Flow, flow);
                Assert.Contains("GetFlowThreads?flowId=" + task.Flow, threads);
            }
        }

        [Fact]
        public void MyLinksPostedByTheirFormAreSavedAndTheNewItemsAndToolSettingsPagesOpen()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // My links posted as form fields; SettingsTests posts the same action as JSON.
                var saved = Post(browser, "Settings/ManageMyLinks", new Dictionary<string, string>
                {
                    { "links[0].Name", "Notes" }, { "links[0].Url", "http://127.0.0.1/notes" }, { "links[0].Type", "Custom" }, { "links[0].Target", "_self" }
                });

                Assert.Equal("OK", (string)saved["Result"]);
                Assert.Contains("http://127.0.0.1/notes", browser.GetStringAsync("Settings/GetMyLinks").Result);
                // Only the status is checked: each page must answer 200.
                foreach (var page in new[] { "Views/SelectPackageToNewView", "Chart/SelectPackageToNewChart", "Kpi/SelectPackageToNewKpi", "Dashboard/SelectPackageToNewDashboard", "Settings/ManageToolSettings" })
                    Assert.Equal(HttpStatusCode.OK, browser.GetAsync(page).Result.StatusCode);
            }
        }

        /// <summary>
        /// Posts url-encoded fields and parses the answer as JSON. A non-JSON answer, such as an
        /// error page, makes Parse throw.
        /// </summary>
        private static JObject Post(HttpClient browser, string url, Dictionary<string, string> fields)
        {
            return JObject.Parse(browser.PostAsync(url, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result);
        }
    }
}
