using System;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    /// <summary>
    /// A flow's page links its tracking, whose page reads the chart of the flow's time by stage.
    /// </summary>
    public class FlowTrackingTests
    {
        [Fact]
        public void AFlowsPageLinksItsTrackingWhosePageReadsTheChartByStage()
        {
            var task = Database.AddTemplateWithATask("Template " + Guid.NewGuid().ToString("N"), "Track");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // Follows the navigation: the flow page links the tracking, the tracking page
                // points to the chart data, and the chart endpoint answers.
                string flow = browser.GetStringAsync("CustomForms/Flow/Display?flowId=" + task.Flow).Result;
                string tracking = browser.GetStringAsync("Flow/DisplayTracking?flowId=" + task.Flow).Result;
                var chart = JObject.Parse(browser.GetStringAsync("Chart/GetFlowTrackingByStageChartData?flowId=" + task.Flow).Result);

                Assert.Contains("DisplayTracking?flowId=" + task.Flow, flow);
                Assert.Contains("GetFlowTrackingByStageChartData?flowId=" + task.Flow, tracking);
                // The chart reply uses lower-case "result".
                Assert.Equal("OK", (string)chart["result"]);
            }
        }
    }
}
