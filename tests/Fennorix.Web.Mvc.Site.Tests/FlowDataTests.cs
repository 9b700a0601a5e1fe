using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class FlowDataTests
    {
        [Fact]
        public void TheStartFormAndTheTaskLabelTheDataItemsWithTheirNames()
        {
            var task = Database.AddTemplateWithATask("Template " + System.Guid.NewGuid().ToString("N"), "Check");
            Database.AddDataItem(task.Version, task.Flow, "Amount", "125");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var start = browser.GetStringAsync("CustomForms/Flow/Start?templateId=" + task.Template + "&versionId=" + task.Version).Result;
                var taskPage = browser.GetStringAsync("CustomForms/Flow/DisplayTask?flowId=" + task.Flow + "&taskId=" + task.Step + "&taskToId=" + task.StepTo).Result;

                Assert.Matches("<label>Amount <input[^>]*name=\"Data\\[0\\].Value\"", start);
                Assert.Matches("<label>Amount <input[^>]*name=\"Data\\[0\\].Value\"[^>]*value=\"125\"", taskPage);
            }
        }
    }
}
