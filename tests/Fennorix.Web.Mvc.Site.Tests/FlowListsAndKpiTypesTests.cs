using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    /// <summary>
    /// A flow's attachments listed with their stored size, its tracking naming the task's
    /// addressee, and KPIs of the new-KPI form's types counting what their type names.
    /// </summary>
    public class FlowListsAndKpiTypesTests
    {
        [Fact]
        public void AFlowsAttachmentsAreListedWithTheirStoredSize()
        {
            var task = Database.AddTemplateWithATask("Template " + Guid.NewGuid().ToString("N"), "Sized");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var file = new MultipartFormDataContent();
                // "twelve bytes" is 12 bytes in UTF-8, the size expected back below.
                file.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("twelve bytes")), "file", "sized.txt");
                // The limit of 1000 is well above the 12-byte upload.
                browser.PostAsync("Attachments/UploadAttachment?flowId=" + task.Flow + "&maxAttachmentSize=1000", file).Wait();
                var list = JObject.Parse(browser.GetStringAsync("Flow/GetFlowAttachments?flowId=" + task.Flow).Result);

                Assert.Equal(12, (int)list["Rows"].Single()["Size"]);
            }
        }

        [Fact]
        public void AFlowsTrackingNamesTheTasksAddressee()
        {
            var task = Database.AddTemplateWithATask("Template " + Guid.NewGuid().ToString("N"), "Tracked");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                string tracking = browser.GetStringAsync("Flow/DisplayTracking?flowId=" + task.Flow).Result;

                // The addressee appears as a link in a table cell, shown by the administrator's
                // display name.
                Assert.Contains(">Administrator</a></td>", tracking);
            }
        }

        [Fact]
        public void ACurrentFlowsKpiCountsANewActiveFlowAndAResolvedFlowsKpiDoesNot()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // Both KPIs are created before the flow is added, so each can be read before and
                // after.
                Func<decimal> current = Kpi(browser, "CurrentFlows"), resolved = Kpi(browser, "ResolvedFlows");
                decimal currentBefore = current(), resolvedBefore = resolved();
                Database.AddTemplateWithATask("Template " + Guid.NewGuid().ToString("N"), "Counted");

                Assert.Equal(currentBefore + 1, current());
                // A new active flow is not resolved, so the resolved count stays the same.
                Assert.Equal(resolvedBefore, resolved());
            }
        }

        /// <summary>
        /// A package KPI of the type saved by the KPI editor; the function reads its value.
        /// </summary>
        private static Func<decimal> Kpi(HttpClient browser, string type)
        {
            // Unique, because GetAll lists every KPI of the package and the new one is picked out
            // by name.
            string name = type + " " + Guid.NewGuid().ToString("N");
            Post(browser, "Kpi/Edit", "{\"Name\":\"" + name + "\",\"KpiType\":\"" + type + "\",\"PackageId\":\"" + Database.RootPackageId + "\"}");
            var kpis = JObject.Parse(browser.GetStringAsync("Kpi/GetAll?packageId=" + Database.RootPackageId).Result);
            string request = "{\"KpiId\":\"" + ((JArray)kpis["Data"]).First(k => (string)k["Name"] == name)["Id"] + "\",\"IsPersonal\":false}";
            // Posts again on each call, so every read gives the current value and not the one at
            // creation.
            return () => (decimal)Post(browser, "Kpi/GetData", request)["data"]["value"];
        }

        private static JObject Post(HttpClient browser, string url, string json)
        {
            // Blocks on Result. The reply must be JSON, or Parse throws.
            return JObject.Parse(browser.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
        }
    }
}
