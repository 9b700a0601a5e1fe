using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.ServicesAPI.Tests
{
    /// <summary>
    /// The REST API's and the ASMX services' task, template and flow lists over flows of one
    /// template with a data item, started in the test (the work-queue lists: Fennorix.Flows.Tests).
    /// </summary>
    public class ListsTests
    {
        /// <summary>
        /// The administrator's id, the one GetUserByLogon answers in AsmxTests.
        /// </summary>
        private const string Administrator = "8f1c2d3e-0000-4000-8000-000000000002";
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private static readonly HttpClient Rest = new HttpClient { BaseAddress = new Uri(Services.RestApiUrl), Timeout = TimeSpan.FromMinutes(2) };

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own template, flows and
        /// queue.
        /// </summary>
        private readonly string template = Guid.NewGuid().ToString(), version = Guid.NewGuid().ToString(), data = Guid.NewGuid().ToString(),
            queue = Guid.NewGuid().ToString(), flow1 = Guid.NewGuid().ToString(), flow2 = Guid.NewGuid().ToString(), userTask = Guid.NewGuid().ToString();

        private readonly string name;

        /// <summary>
        /// Two flows of the template with the data item's values 100 and 250: the first with a task
        /// of the administrator, the second with tasks of a work queue.
        /// </summary>
        public ListsTests()
        {
            // The name carries the first 8 characters of the template id, so it is unique per test
            // and can be searched for.
            name = "Lists " + template.Substring(0, 8);
            // A template package with one version package under it, which is its non-draft
            // production version. Also a data item Amount, a work-queue node, two flows started by
            // the administrator with values 100 and 250, and on the first flow an Approve step
            // addressed to the administrator.
            TokenTests.Psql($"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES ('{template}', '{Services.TenantId}', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Template', '{name}'), ('{version}', '{Services.TenantId}', '{template}', 'Version', 'V1');"
                + $" INSERT INTO template (id, production_version_id) VALUES ('{template}', '{version}'); INSERT INTO template_version (id, template_id, is_draft) VALUES ('{version}', '{template}', false);"
                + $" INSERT INTO template_data (id, tenant_id, package_id, name) VALUES ('{data}', '{Services.TenantId}', '{template}', 'Amount');"
                + $" INSERT INTO organization_node (id, tenant_id, parent_id, name, is_work_queue) VALUES ('{queue}', '{Services.TenantId}', '11111111-1111-1111-1111-111111111111', 'Queue', true);"
                + $" INSERT INTO flow (id, tenant_id, template_version_id, name, status, starter_user_id) VALUES ('{flow1}', '{Services.TenantId}', '{version}', 'One', 0, '{Administrator}'), ('{flow2}', '{Services.TenantId}', '{version}', 'Two', 0, '{Administrator}');"
                + $" INSERT INTO flow_data (flow_id, template_data_id, position, value) VALUES ('{flow1}', '{data}', 0, '100'), ('{flow2}', '{data}', 0, '250');"
                + $" INSERT INTO flow_step (id, flow_id, template_step_id, name, status) VALUES ('{userTask}', '{flow1}', '{Guid.NewGuid()}', 'Approve', 0);"
                + $" INSERT INTO flow_step_to (id, flow_step_id, flow_id, user_id, status) VALUES ('{Guid.NewGuid()}', '{userTask}', '{flow1}', '{Administrator}', 0);");
        }

        /// <summary>
        /// A task of the work queue on the second flow, by its name and status; its step's and
        /// addressee row's ids.
        /// </summary>
        private Guid[] QueueTask(string taskName, int status)
        {
            // ids[0] is the step and ids[1] its addressee row. The row's user_id holds the queue
            // node's id.
            var ids = new[] { Guid.NewGuid(), Guid.NewGuid() };
            TokenTests.Psql($"INSERT INTO flow_step (id, flow_id, template_step_id, name, status) VALUES ('{ids[0]}', '{flow2}', '{Guid.NewGuid()}', '{taskName}', 0);"
                + $" INSERT INTO flow_step_to (id, flow_step_id, flow_id, user_id, status) VALUES ('{ids[1]}', '{ids[0]}', '{flow2}', '{queue}', {status});");
            return ids;
        }

        /// <summary>
        /// Every call gets a fresh token through the password grant, posted as form fields that
        /// include the tenant.
        /// </summary>
        private static string Token()
        {
            var reply = Rest.PostAsync("Token", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" }, { "userLogon", "administrator" }, { "password", "Fennorix.2026" }, { "tenantId", Services.TenantId }
            })).Result;
            return (string)JObject.Parse(reply.Content.ReadAsStringAsync().Result)["access_token"];
        }

        internal static HttpResponseMessage RestCall(HttpMethod method, string path)
        {
            var request = new HttpRequestMessage(method, path);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Token());
            return Rest.SendAsync(request).Result;
        }

        private static JArray RestGet(string path)
        {
            var answer = RestCall(HttpMethod.Get, path);
            var text = answer.Content.ReadAsStringAsync().Result;
            // The body text is the assert message, so a refusal shows its text.
            Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
            return JArray.Parse(text);
        }

        private static HttpResponseMessage Soap(string service, string method, string parameters)
        {
            var envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + method + " xmlns=\"http://tempuri.org/\">" + parameters + "</" + method + "></soap:Body></soap:Envelope>";
            var client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("administrator:Fennorix.2026")));
            client.DefaultRequestHeaders.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
            return client.PostAsync(Services.AsmxUrl + service + ".asmx", new StringContent(envelope, Encoding.UTF8, "text/xml")).Result;
        }

        /// <summary>
        /// The result element of a SOAP call that must answer.
        /// </summary>
        private static XElement SoapResult(string service, string method, string parameters = "")
        {
            var reply = Soap(service, method, parameters);
            var text = reply.Content.ReadAsStringAsync().Result;
            Assert.True(reply.StatusCode == HttpStatusCode.OK, method + ": " + text);
            // The result element is the method's name plus "Result". Single fails on a fault,
            // which has no such element.
            return XDocument.Parse(text).Descendants(Tempuri + method + "Result").Single();
        }

        [Fact]
        public void TheRestApisSwaggerDocumentListsItsActions()
        {
            var answer = Rest.GetAsync("swagger/docs/v1").Result;

            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            var paths = (JObject)JObject.Parse(answer.Content.ReadAsStringAsync().Result)["paths"];
            // A missing path makes the second index throw instead of NotNull failing.
            Assert.NotNull(paths["/api/WebList/GetCurrentUserTasks"]["get"]);
            Assert.NotNull(paths["/Token"]["post"]);
        }

        [Fact]
        public void TheRestTaskListNamesTheUserAsTheAddresseeOfTheUsersTask()
        {
            // Single fails if the task is missing or listed twice.
            var task = RestGet("api/WebList/GetCurrentUserTasks").Single(item => (string)item["TaskId"] == userTask);

            Assert.Equal(Administrator, (string)task["UserId"]);
            // A task addressed to a user carries the empty guid as WorkQueueId and 0 as
            // AddresseeType.
            Assert.Equal(Guid.Empty.ToString(), (string)task["WorkQueueId"]);
            Assert.Equal(0, (int)task["AddresseeType"]);
        }

        [Fact]
        public void WebListsAnswersTheTasksTemplatesAndFlowsOfTheTemplateAndAnUnknownViewItsFault()
        {
            // The second flow gets a queue task, so GetFlowTasks on it finds exactly one task.
            QueueTask("Buy", 20);
            // Matches by local name at any depth, so the namespace is ignored.
            Func<XElement, string, IEnumerable<string>> values = (result, element) => result.Descendants().Where(e => e.Name.LocalName == element).Select(e => e.Value);

            var myTask = SoapResult("WebLists", "GetCurrentUserTasks").Elements(Tempuri + "Task").Single(t => t.Element(Tempuri + "TaskId").Value == userTask);
            var flowTask = SoapResult("WebLists", "GetFlowTasks", $"<flowid>{flow2}</flowid>").Elements(Tempuri + "Task").Single();
            // Filtered by the version's id, not the template's. Each data item comes back in an
            // element named "TemplateData_" plus its id.
            var byIds = SoapResult("WebLists", "GetCurrentUserTasksByTemplatesWithData", $"<templatesFilter><guid>{version}</guid></templatesFilter><dataToInclude><guid>{data}</guid></dataToInclude>");
            var byNames = SoapResult("WebLists", "GetCurrentUserTasksByTemplateNamesWithDataNames", $"<templatesFilter><string>{name}</string></templatesFilter><dataToInclude />");
            var unknownView = Soap("WebLists", "GetPackageViewData", $"<request><ViewId>{Guid.NewGuid()}</ViewId><PageSize>10</PageSize><PageNumber>1</PageNumber></request>");

            Assert.Equal(Administrator, myTask.Element(Tempuri + "UserId").Value);
            Assert.Equal(Guid.Empty.ToString(), myTask.Element(Tempuri + "WorkQueueId").Value);
            Assert.Equal(queue, flowTask.Element(Tempuri + "WorkQueueId").Value);
            Assert.Contains(name, values(SoapResult("WebLists", "GetTemplates"), "TemplateName"));
            Assert.Contains(name, values(SoapResult("WebLists", "GetMyTemplates"), "TemplateName"));
            // A quick search by the name must find exactly both flows. Both sides are sorted,
            // since the answer's order is not fixed.
            Assert.Equal(new[] { flow1, flow2 }.OrderBy(id => id), values(SoapResult("WebLists", "GetFlowsUsingQuickSearch", $"<query>{name}</query>"), "Id").OrderBy(id => id));
            // Only the first flow's task is the user's own, so only its value, 100, comes back.
            Assert.Equal("100", Assert.Single(values(byIds, "TemplateData_" + data)));
            Assert.Equal(userTask, Assert.Single(values(byNames, "State")));
            // An unknown view is answered with 500 and a message holding "View ".
            Assert.Equal(HttpStatusCode.InternalServerError, unknownView.StatusCode);
            Assert.Contains("View ", unknownView.Content.ReadAsStringAsync().Result);
        }
    }
}
