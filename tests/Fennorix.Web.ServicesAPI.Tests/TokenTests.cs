using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.ServicesAPI.Tests
{
    public class TokenTests
    {
        /// <summary>
        /// Any call behind the bearer check would do. This one returns a plain "true" for the
        /// administrator.
        /// </summary>
        private const string LinkCall = "api/WebLink/HasUserPermissionsToSeeLink?linkUrl=http%3A%2F%2Fexample";

        private static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri(Services.RestApiUrl), Timeout = TimeSpan.FromMinutes(2) };

        private static HttpResponseMessage RequestToken(string password)
        {
            return Client.PostAsync("Token", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" }, { "userLogon", "administrator" }, { "password", password }, { "tenantId", Services.TenantId }
            })).Result;
        }

        private static HttpResponseMessage Call(string token)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, LinkCall);
            // A null token sends the request with no Authorization header at all.
            request.Headers.Authorization = token == null ? null : new AuthenticationHeaderValue("Bearer", token);
            return Client.SendAsync(request).Result;
        }

        [Fact]
        public void TheAdministratorsTokenCallsTheBackendAsTheAdministrator()
        {
            var reply = RequestToken("Fennorix.2026");
            var token = JObject.Parse(reply.Content.ReadAsStringAsync().Result);

            Assert.Equal(HttpStatusCode.OK, reply.StatusCode);
            Assert.Equal("bearer", (string)token["token_type"]);
            // The token lives 24 × 3600 = 86400 seconds, which is one day.
            Assert.Equal(24 * 3600, (int)token["expires_in"]);
            var answer = Call((string)token["access_token"]);
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            Assert.Equal("true", answer.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void AWrongPasswordGetsNoTokenAndACallWithoutAValidTokenIsRefused()
        {
            var reply = RequestToken("wrong");
            var error = JObject.Parse(reply.Content.ReadAsStringAsync().Result);

            // The OAuth password grant answers a bad password with 400 and "invalid_grant", not
            // with 401.
            Assert.Equal(HttpStatusCode.BadRequest, reply.StatusCode);
            Assert.Equal("invalid_grant", (string)error["error"]);
            Assert.Equal(HttpStatusCode.Unauthorized, Call(null).StatusCode);
            // A bearer value that the service did not issue is refused the same way as a missing
            // one.
            Assert.Equal(HttpStatusCode.Unauthorized, Call("bm90IGEgdG9rZW4").StatusCode);
        }

        [Fact]
        public void TheTokenListsTheUsersOfAGroup()
        {
            var group = Guid.NewGuid();
            // group_member is filled without a column list, so the values follow its column order:
            // the group first, then the administrator as its member.
            Psql($"INSERT INTO app_group (id, tenant_id, node_id, name) VALUES ('{group}', '{Services.TenantId}', '11111111-1111-1111-1111-111111111111', 'REST readers'); INSERT INTO group_member VALUES ('{group}', '8f1c2d3e-0000-4000-8000-000000000002');");
            var token = (string)JObject.Parse(RequestToken("Fennorix.2026").Content.ReadAsStringAsync().Result)["access_token"];
            var request = new HttpRequestMessage(HttpMethod.Get, $"api/WebOrganization/GetUsersInGroup?groupId={group}&excludeSubNodeMembers=false");
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var answer = Client.SendAsync(request).Result;

            var users = JArray.Parse(answer.Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            Assert.Equal("administrator", (string)Assert.Single(users)["LoginName"]);
        }

        [Fact]
        public void AUserCreatedWithTheTokenIsStoredAndAFlowStartIsRefusedWithoutALicence()
        {
            // The login gets 8 characters of a fresh id, so that CreateUser never meets a name
            // left by an earlier run.
            string template = Guid.NewGuid().ToString(), version = Guid.NewGuid().ToString(), login = "rest" + template.Substring(0, 8);
            Psql($"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES ('{template}', '{Services.TenantId}', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Template', 'REST start'), ('{version}', '{Services.TenantId}', '{template}', 'Version', 'V1');"
                + $" INSERT INTO template (id, production_version_id) VALUES ('{template}', '{version}'); INSERT INTO template_version (id, template_id, is_draft) VALUES ('{version}', '{template}', false);");
            var token = (string)JObject.Parse(RequestToken("Fennorix.2026").Content.ReadAsStringAsync().Result)["access_token"];

            var created = Send(HttpMethod.Post, "api/WebOrganization/CreateUser", token, new StringContent($"{{\"Name\":\"{login}\",\"Description\":\"From REST\",\"UserNodeId\":\"11111111-1111-1111-1111-111111111111\"}}", System.Text.Encoding.UTF8, "application/json"));
            var userId = (string)JToken.Parse(created.Content.ReadAsStringAsync().Result);
            var user = JObject.Parse(Send(HttpMethod.Get, "api/WebOrganization/GetUser?userId=" + userId, token, null).Content.ReadAsStringAsync().Result);
            // The empty StringContent gives the POST a body. All arguments travel in the query
            // string.
            var start = Send(HttpMethod.Post, $"api/WebStart/StartFlowNow?templateId={template}&name=From%20REST", token, new StringContent(""));

            Assert.Equal(HttpStatusCode.OK, created.StatusCode);
            Assert.Equal(login, (string)user["LoginName"]);
            Assert.Equal("11111111-1111-1111-1111-111111111111", (string)user["NodeId"]);
            // The back end's licence check refuses the start (no installation here holds a licence); the connector reports it as not authorized.
            Assert.Equal(HttpStatusCode.Unauthorized, start.StatusCode);
            Assert.Contains("No licence covers ActiveFlows", start.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void AFlowStartNowSentWithPutReachesTheBackEnd()
        {
            string template = Guid.NewGuid().ToString(), version = Guid.NewGuid().ToString();
            Psql($"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES ('{template}', '{Services.TenantId}', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Template', 'REST PUT start'), ('{version}', '{Services.TenantId}', '{template}', 'Version', 'V1');"
                + $" INSERT INTO template (id, production_version_id) VALUES ('{template}', '{version}'); INSERT INTO template_version (id, template_id, is_draft) VALUES ('{version}', '{template}', false);");
            var token = (string)JObject.Parse(RequestToken("Fennorix.2026").Content.ReadAsStringAsync().Result)["access_token"];

            var start = Send(HttpMethod.Put, $"api/WebStart/StartFlowNow?templateId={template}&name=By%20PUT", token, new StringContent(""));

            // PUT gets as far as the back end's licence check, which proves the route accepts that
            // method.
            Assert.Equal(HttpStatusCode.Unauthorized, start.StatusCode);
            Assert.Contains("No licence covers ActiveFlows", start.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void AUserIsFoundByHisEMailLogonWrittenWithCapitals()
        {
            // 8 characters of a fresh id keep the e-mail logon unique across runs.
            var id = Guid.NewGuid().ToString("N").Substring(0, 8);
            var token = (string)JObject.Parse(RequestToken("Fennorix.2026").Content.ReadAsStringAsync().Result)["access_token"];
            var created = Send(HttpMethod.Post, "api/WebOrganization/CreateUser", token, new StringContent($"{{\"Name\":\"ann{id}@example.com\",\"Description\":\"By e-mail\",\"UserNodeId\":\"11111111-1111-1111-1111-111111111111\"}}", System.Text.Encoding.UTF8, "application/json"));

            // The lookup uses capitals in both the name and the domain, and sends "@" as %40. The
            // stored logon is all lower case.
            var answer = Send(HttpMethod.Get, $"api/WebOrganization/GetUserByLogon?logon=Ann{id}%40Example.com", token, null);

            var text = answer.Content.ReadAsStringAsync().Result;
            Assert.Equal(HttpStatusCode.OK, created.StatusCode);
            Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
            Assert.Equal($"ann{id}@example.com", (string)JObject.Parse(text)["LoginName"]);
        }

        [Fact]
        public void AWaitingStepFinalizedByItsTemplateStepsNameLeavesTheOthersWaiting()
        {
            // Indices 0 to 3 are the version, flow and the two steps. 4 and 5 are the template
            // step ids, and 6 and 7 are the threads.
            string[] id = new string[8];
            for (int i = 0; i < id.Length; i++)
                id[i] = Guid.NewGuid().ToString();
            string version = id[0], flow = id[1], approve = id[2], review = id[3];
            Psql($"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES ('{version}', '{Services.TenantId}', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Version', 'V1');"
                + $" INSERT INTO flow (id, tenant_id, template_version_id, name, status) VALUES ('{flow}', '{Services.TenantId}', '{version}', 'Waiting', 0);"
                + $" INSERT INTO flow_step (id, flow_id, template_step_id, name, status) VALUES ('{approve}', '{flow}', '{id[4]}', 'Approve', 0), ('{review}', '{flow}', '{id[5]}', 'Review', 0);"
                + $" INSERT INTO flow_thread (id, flow_id, current_step_id, status) VALUES ('{id[6]}', '{flow}', '{approve}', 14), ('{id[7]}', '{flow}', '{review}', 14);"
                + $" INSERT INTO flow_step_to (id, flow_step_id, flow_id, status) VALUES ('{Guid.NewGuid()}', '{approve}', '{flow}', 0), ('{Guid.NewGuid()}', '{review}', '{flow}', 0);");
            var token = (string)JObject.Parse(RequestToken("Fennorix.2026").Content.ReadAsStringAsync().Result)["access_token"];
            Func<JArray> waiting = () => JArray.Parse(Send(HttpMethod.Get, "api/WebOperations/GetFlowWaitingSteps?flowId=" + flow, token, null).Content.ReadAsStringAsync().Result);

            var before = waiting();
            var finalized = Send(HttpMethod.Post, "api/WebOperations/FinalizeWaitingStepsByName", token, new StringContent($"{{\"FlowId\":\"{flow}\",\"TemplateStepName\":\"Approve\"}}", System.Text.Encoding.UTF8, "application/json"));
            var after = waiting();

            // Both template step ids are sorted, because the order of the waiting steps is not
            // part of what is checked.
            Assert.Equal(new[] { id[4], id[5] }.OrderBy(step => step), before.Select(step => (string)step["TemplateStepId"]).OrderBy(step => step));
            Assert.Equal(HttpStatusCode.NoContent, finalized.StatusCode);
            // Only the step named by TemplateStepName is finalized. "Review" stays waiting.
            Assert.Equal("Review", (string)Assert.Single(after)["Name"]);
        }

        [Fact]
        public void TheCurrentUsersTaskListHoldsATaskOfAStartedFlow()
        {
            string template = Guid.NewGuid().ToString(), version = Guid.NewGuid().ToString(), flow = Guid.NewGuid().ToString(), step = Guid.NewGuid().ToString(), to = Guid.NewGuid().ToString();
            Psql($"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES ('{template}', '{Services.TenantId}', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Template', 'Listed'), ('{version}', '{Services.TenantId}', '{template}', 'Version', 'V1');"
                + $" INSERT INTO template (id, production_version_id) VALUES ('{template}', '{version}'); INSERT INTO template_version (id, template_id, is_draft) VALUES ('{version}', '{template}', false);"
                + $" INSERT INTO flow (id, tenant_id, template_version_id, name, status, starter_user_id) VALUES ('{flow}', '{Services.TenantId}', '{version}', 'Listed', 0, '8f1c2d3e-0000-4000-8000-000000000002');"
                + $" INSERT INTO flow_step (id, flow_id, template_step_id, name, status) VALUES ('{step}', '{flow}', '{Guid.NewGuid()}', 'Approve', 0);"
                + $" INSERT INTO flow_step_to (id, flow_step_id, flow_id, user_id, status) VALUES ('{to}', '{step}', '{flow}', '8f1c2d3e-0000-4000-8000-000000000002', 0);");
            var token = (string)JObject.Parse(RequestToken("Fennorix.2026").Content.ReadAsStringAsync().Result)["access_token"];

            var answer = Send(HttpMethod.Get, "api/WebList/GetCurrentUserTasks", token, null);

            // The administrator's list also holds tasks from other tests and runs, so the task is
            // picked by its own ToId.
            var task = JArray.Parse(answer.Content.ReadAsStringAsync().Result).Single(item => (string)item["ToId"] == to);
            Assert.Equal(flow, (string)task["FlowId"]);
            Assert.Equal(step, (string)task["TaskId"]);
            Assert.Equal("Approve", (string)task["TaskSubject"]);
        }

        [Fact]
        public void ATenantCallIsRefusedToAWebSiteSessionWithoutTheSystemAdministratorsOperation()
        {
            var token = (string)JObject.Parse(RequestToken("Fennorix.2026").Content.ReadAsStringAsync().Result)["access_token"];

            // The test uses a PUT against the tenant's own id. The check on the line below proves
            // that nothing was changed.
            var answer = Send(HttpMethod.Put, "api/WebTenant/DisableTenant?id=" + Services.TenantId, token, new StringContent(""));

            // The back end answers 403 (the session lacks the tool operation), which the connector reports as not authorized.
            Assert.Equal(HttpStatusCode.Unauthorized, answer.StatusCode);
            // If the tenant is no longer active, count(*) is 0 and 1 / 0 fails. With
            // ON_ERROR_STOP, psql then exits non-zero and the assertion in Psql fails.
            Psql($"SELECT 1 / count(*) FROM tenant WHERE id = '{Services.TenantId}' AND is_active");
        }

        private static HttpResponseMessage Send(HttpMethod method, string path, string token, HttpContent content)
        {
            var request = new HttpRequestMessage(method, path) { Content = content };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return Client.SendAsync(request).Result;
        }

        internal static void Psql(string sql)
        {
            // The SQL is passed inside double quotes, so it must not contain any itself. With
            // ON_ERROR_STOP=1, any failing statement gives a non-zero exit code.
            var start = new ProcessStartInfo("psql", "-h 127.0.0.1 -U fennorix -d fennorix -v ON_ERROR_STOP=1 -q -c \"" + sql + "\"") { UseShellExecute = false };
            // The password goes in through the environment, so psql never waits for a prompt.
            start.EnvironmentVariables["PGPASSWORD"] = "fennorix";
            using (var psql = Process.Start(start))
            {
                psql.WaitForExit();
                // Every statement a test sends has to succeed before the test goes on.
                Assert.Equal(0, psql.ExitCode);
            }
        }
    }
}
