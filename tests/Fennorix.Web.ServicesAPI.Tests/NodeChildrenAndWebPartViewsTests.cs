using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.ServicesAPI.Tests
{
    /// <summary>
    /// The REST children of the root with a work queue among them, a work queue read by its id, and the list web part's tasks overview and All views.
    /// </summary>
    public class NodeChildrenAndWebPartViewsTests
    {
        /// <summary>
        /// The same user id as the administrator the other tests log on as. The flow below is
        /// started by this user and its tasks are addressed to this user.
        /// </summary>
        private const string Administrator = "8f1c2d3e-0000-4000-8000-000000000002";

        [Fact]
        public void TheRootsChildrenListAWorkQueueWithItsConfiguration()
        {
            // A fresh id for each run, so the queue can be told apart from the children that other
            // tests and earlier runs left under the same parent.
            var queue = Guid.NewGuid();
            TokenTests.Psql($"INSERT INTO organization_node (id, tenant_id, parent_id, name, is_work_queue) VALUES ('{queue}', '{Services.TenantId}', '11111111-1111-1111-1111-111111111111', 'Children queue', true);");
            // recursive=false is enough because the queue is inserted as a direct child of this
            // parent.
            var answer = ListsTests.RestCall(HttpMethod.Get, "api/WebOrganization/GetOrganizationNodeChildren?nodeId=11111111-1111-1111-1111-111111111111&recursive=false");
            var text = answer.Content.ReadAsStringAsync().Result;

            Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
            // The parent has other children too, so the match is on the new id rather than on the
            // count of Children.
            var child = Assert.Single(JObject.Parse(text)["Children"], node => (string)node["Node"]["Id"] == queue.ToString());
            // The inserted row sets nothing beyond is_work_queue, so the configuration that comes
            // back must say false here.
            Assert.False((bool)child["Node"]["WorkQueueConfiguration"]["DefinesValidity"]);
        }

        [Fact]
        public void AWorkQueueReadByItsIdCarriesItsConfiguration()
        {
            var queue = Guid.NewGuid();
            TokenTests.Psql($"INSERT INTO organization_node (id, tenant_id, parent_id, name, is_work_queue) VALUES ('{queue}', '{Services.TenantId}', '11111111-1111-1111-1111-111111111111', 'Read queue', true);");
            // The same kind of row as above, read directly rather than through its parent. Here
            // the configuration sits at the top level of the reply.
            var answer = ListsTests.RestCall(HttpMethod.Get, "api/WebOrganization/GetOrganizationNode?nodeId=" + queue);
            var text = answer.Content.ReadAsStringAsync().Result;

            Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
            Assert.False((bool)JObject.Parse(text)["WorkQueueConfiguration"]["DefinesValidity"]);
        }

        [Fact]
        public void TheWebPartShowsTheCurrentTasksOfATasksOverviewAndEveryTaskOfAnAllView()
        {
            string template = Guid.NewGuid().ToString(), version = Guid.NewGuid().ToString(), flow = Guid.NewGuid().ToString(), open = Guid.NewGuid().ToString(),
                responded = Guid.NewGuid().ToString(), allView = Guid.NewGuid().ToString(), tag = template.Substring(0, 8);
            // The All view is a copy of the row behind the overview's view id, with its own name
            // and item_type 0. Its definition is the same, so any difference in the rows shown
            // comes from the item type.
            TokenTests.Psql($"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES ('{template}', '{Services.TenantId}', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Template', 'Claims'), ('{version}', '{Services.TenantId}', '{template}', 'Version', 'V1');"
                + $" INSERT INTO template (id, production_version_id) VALUES ('{template}', '{version}'); INSERT INTO template_version (id, template_id, is_draft) VALUES ('{version}', '{template}', false);"
                + $" INSERT INTO flow (id, tenant_id, template_version_id, name, status, starter_user_id) VALUES ('{flow}', '{Services.TenantId}', '{version}', 'Claim {tag}', 0, '{Administrator}');"
                + $" INSERT INTO flow_step (id, flow_id, template_step_id, name, status) VALUES ('{open}', '{flow}', '{Guid.NewGuid()}', 'Approve {tag}', 0), ('{responded}', '{flow}', '{Guid.NewGuid()}', 'Check {tag}', 0);"
                + $" INSERT INTO flow_step_to (id, flow_step_id, flow_id, user_id, status) VALUES ('{Guid.NewGuid()}', '{open}', '{flow}', '{Administrator}', 0);"
                + $" INSERT INTO flow_step_to (id, flow_step_id, flow_id, user_id, status, time_responded) VALUES ('{Guid.NewGuid()}', '{responded}', '{flow}', '{Administrator}', 0, now());"
                + $" INSERT INTO template_list_item (id, tenant_id, item_kind, package_id, name, item_type, is_system, definition) SELECT '{allView}', tenant_id, item_kind, package_id, 'All {tag}', 0, false, definition"
                + " FROM template_list_item WHERE id = '00000000-0000-0000-0000-000000000003';");
            // Reading WebPartHostUrl starts the host on first use, so the first page can take
            // long.
            var web = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };

            // Both steps are open and addressed to the administrator. Only "Check" has
            // time_responded set.
            var overview = web.GetStringAsync(Services.WebPartHostUrl + "Default.aspx?viewId=00000000-0000-0000-0000-000000000003").Result;
            var all = web.GetStringAsync(Services.WebPartHostUrl + "Default.aspx?viewId=" + allView).Result;

            // Matching up to "</td>" keeps "Approve" from also matching longer cell texts.
            Assert.Contains(">Approve " + tag + "</td>", overview);
            // The overview leaves out the step that already has a response. The All view below
            // lists both steps.
            Assert.DoesNotContain(">Check " + tag + "</td>", overview);
            Assert.Contains(">Approve " + tag + "</td>", all);
            Assert.Contains(">Check " + tag + "</td>", all);
        }
    }
}
