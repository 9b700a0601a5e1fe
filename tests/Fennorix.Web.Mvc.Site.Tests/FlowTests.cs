using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class FlowTests
    {
        [Fact]
        public void TheTemplatesToStartLinkToTheirStartForms()
        {
            string template = "Startable template " + System.Guid.NewGuid().ToString("N");
            Database.AddTemplateWithATask(template, "Startable task");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var page = browser.GetStringAsync("Flow/TemplateSelect").Result;

                // In the page the query separator is HTML-encoded as "&amp;". The ids are matched
                // by shape because they are generated.
                Assert.Matches("href=\"/Flow/Start\\?templateId=[0-9a-f-]{36}&amp;versionId=[0-9a-f-]{36}\">" + template + "</a>", page);
            }
        }
    }
}
