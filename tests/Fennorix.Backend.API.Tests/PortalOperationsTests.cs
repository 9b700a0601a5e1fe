using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Fennorix.Common.Security;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Configuration;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    /// <summary>
    /// The portal's operations of the WebSite controller (WebSiteController.Portal*.cs) and
    /// ShortenedLink, called as 035's action classes call them, on a flow whose task waits for the
    /// administrator (its template, flow, thread and action written with psql: a start is refused
    /// by the licence check).
    /// </summary>
    public class PortalOperationsTests
    {
        private const string TenantId = "8f1c2d3e-0000-4000-8000-000000000001";
        private const string AdministratorId = "8f1c2d3e-0000-4000-8000-000000000002";
        private const string RootPackageId = "e4e28a10-960c-4078-bec7-6f9a3f93e940";
        /// <summary>
        /// The step class both template steps are given. GetAction reads their FinalResponses from
        /// the configuration below.
        /// </summary>
        private const string UserTaskClassId = "636d110f-0277-4cbb-9d81-d4ee38c9873d";

        private readonly ServerConfig config = BackendApi.Config("FennorixWebSite", "WebSite");
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own template, flow,
        /// steps and thread.
        /// </summary>
        private readonly Guid template = Guid.NewGuid(), version = Guid.NewGuid(), flow = Guid.NewGuid(), previousStep = Guid.NewGuid(),
            step = Guid.NewGuid(), stepTo = Guid.NewGuid(), firstTemplateStep = Guid.NewGuid(), templateStep = Guid.NewGuid(), thread = Guid.NewGuid();

        /// <summary>
        /// Writes the whole flow for every test: a template with a production version and two
        /// steps, a flow whose Prepare step comes before a Review step waiting for the
        /// administrator, and a thread standing on Review with an error message.
        /// </summary>
        public PortalOperationsTests()
        {
            // OK is the only final response, which GetAction answers and Respond accepts. The XML
            // goes inside single quotes in the SQL, so it must contain no quote.
            string configuration = "<UserTaskConfiguration><FinalResponses><string>OK</string></FinalResponses></UserTaskConfiguration>";
            Psql($@"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES
                      ('{template}', '{TenantId}', '{RootPackageId}', 'Template', 'Portal {template}'), ('{version}', '{TenantId}', '{template}', 'Version', 'V1');
                    INSERT INTO template (id, production_version_id) VALUES ('{template}', '{version}');
                    INSERT INTO template_version (id, template_id, is_draft) VALUES ('{version}', '{template}', false);
                    INSERT INTO template_step (id, tenant_id, version_id, step_class_id, name, configuration) VALUES
                      ('{firstTemplateStep}', '{TenantId}', '{version}', '{UserTaskClassId}', 'Prepare', '{configuration}'), ('{templateStep}', '{TenantId}', '{version}', '{UserTaskClassId}', 'Review', '{configuration}');
                    INSERT INTO flow (id, tenant_id, template_version_id, name, status, starter_user_id) VALUES ('{flow}', '{TenantId}', '{version}', 'A flow', 0, '{AdministratorId}');
                    INSERT INTO flow_step (id, flow_id, template_step_id, name, status) VALUES ('{previousStep}', '{flow}', '{firstTemplateStep}', 'Prepare', 1);
                    INSERT INTO flow_step (id, flow_id, template_step_id, name, status, previous_step_id) VALUES ('{step}', '{flow}', '{templateStep}', 'Review', 0, '{previousStep}');
                    INSERT INTO flow_step_to (id, flow_step_id, flow_id, user_id, status) VALUES ('{stepTo}', '{step}', '{flow}', '{AdministratorId}', 0);
                    INSERT INTO flow_thread (id, flow_id, current_step_id, status, error_message) VALUES ('{thread}', '{flow}', '{step}', 4, 'failed');");
        }

        /// <summary>
        /// Each call opens its own session, by default as the administrator.
        /// </summary>
        private Connector LogOn(string login = "administrator")
        {
            var session = new SessionManager().LoginAsync(config, login, "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            return new Connector(config, () => session.SessionId, () => session.TenantId);
        }

        /// <summary>
        /// Calls without a logon: an empty session id, with the tenant given.
        /// </summary>
        private Connector Guest()
        {
            return new Connector(config, () => Guid.Empty, () => new Guid(TenantId));
        }

        [Fact]
        public void TheChartOfMyCurrentTasksCountsTheTaskAndATrackingWithoutStagesIsEmpty()
        {
            Connector connector = LogOn();

            JArray counts = connector.Put<JArray>("GetMyCurrentFlowTaskChart", new { PackageId = template, Aggregation = 0 });
            JArray stages = connector.Put<JArray>("GetFlowTrackingByStage", new { FlowId = flow });

            // The single task waiting for the administrator is counted as "1".
            Assert.Equal("1", (string)counts.Single()["Measure"]["Text"]);
            // The flow's tracking has no stages, so the answer is empty.
            Assert.Empty(stages);
        }

        [Fact]
        public void AUserWithOnlyTheRoleUsersReadsTheRootPackagesItemsListsTheirTaskAndAnswersIt()
        {
            string user = Guid.NewGuid().ToString(), login = "user-" + user;
            // The new user copies the administrator's tenant, password hash and node, and is a
            // member of that one role only. The task is handed to it.
            Psql($@"INSERT INTO app_user (id, tenant_id, login_name, name, password_hash, node_id) SELECT '{user}', tenant_id, '{login}', 'A user', password_hash, node_id FROM app_user WHERE id = '{AdministratorId}';
                    INSERT INTO security_role_member (role_id, user_id) VALUES ('8f1c2d3e-0000-4000-8000-000000000005', '{user}');
                    UPDATE flow_step_to SET user_id = '{user}' WHERE id = '{stepTo}';");
            Connector connector = LogOn(login);
            var root = new { PackageId = RootPackageId, IncludeInherited = true };

            // These answers are not checked: each call only has to succeed for this user.
            foreach (string list in new[] { "GetTemplateViews", "GetTemplateViewsRestrictedByPermissions", "GetTemplateCharts", "GetTemplateKpisRestrictedByPermissions" })
                connector.Put<JArray>(list, root);
            // ColumnsToRetrieve limits each row to the TaskToId column.
            var tasks = connector.Post<JObject>("GetMyTasks", new { PackageId = RootPackageId, Recursive = true, PageSize = 50, PageToRetrieve = 1, ColumnsToRetrieve = new[] { new { Id = "TaskToId" } } });
            var templates = connector.Post<JObject>("GetTemplateVersionsToStartFlow", new { PackageId = RootPackageId, Recursive = true, PageSize = 500, PageToRetrieve = 1, ColumnsToRetrieve = new[] { new { Id = "TemplateVersionId" } } });
            // The response key is stored on the task, where the last assertion reads it.
            connector.Post("Respond", new { FlowId = flow, FlowStepId = step, FlowStepToId = stepTo, ResponseKey = "OK" });

            Assert.Equal(new[] { stepTo.ToString() }, tasks["ListData"].Select(row => (string)row["TaskToId"]).ToArray());
            Assert.Contains(templates["ListData"], row => (string)row["TemplateVersionId"] == version.ToString());
            Assert.Equal("OK", Psql($"SELECT response_key FROM flow_step_to WHERE id = '{stepTo}'"));
        }

        [Fact]
        public void AFailedThreadIsRetriedAndSteppedBackAndAQuickResponseIsReportedFired()
        {
            Connector connector = LogOn();
            var task = new { FlowId = flow, FlowStepId = step, FlowStepToId = stepTo };

            Assert.Equal(new[] { "OK" }, connector.Put<JObject>("GetAction", task)["Responses"].ToObject<string[]>());
            connector.Put("RetryThreadExecution", new { FlowId = flow, ThreadId = thread });
            // Stepping back moves the thread's current step from Review to its previous step,
            // Prepare.
            connector.Put("StepBackThread", new { FlowId = flow, ThreadId = thread });
            Assert.Equal("Prepare", Psql($"SELECT s.name FROM flow_thread t JOIN flow_step s ON s.id = t.current_step_id WHERE t.id = '{thread}'"));
            // No quick response has been fired yet, so this answers false until QuickRespondTask
            // runs.
            Assert.False(connector.Put<bool>("CheckFiredQuickResponseStatus", task));
            connector.Post("QuickRespondTask", new { FlowId = flow, FlowStepId = step, FlowStepToId = stepTo, ResponseKey = "OK" });
            Assert.True(connector.Put<bool>("CheckFiredQuickResponseStatus", task));
        }

        [Fact]
        public void AnEmptyResponseIsRefusedAndTheTaskStaysOpen()
        {
            Connector connector = LogOn();

            Assert.Throws<FunctionalException>(() => connector.Post("Respond", new { FlowId = flow, FlowStepId = step, FlowStepToId = stepTo, ResponseKey = "" }));
            // The refused response leaves the task at status 0 with no key. The coalesce turns
            // that into "0|".
            Assert.Equal("0|", Psql($"SELECT status || '|' || coalesce(response_key, '') FROM flow_step_to WHERE id = '{stepTo}'"));
        }

        [Fact]
        public void AGuestCompletesTheSecondFactorWithTheMailedCodeAndATemplateNotOpenToGuestsRefusesAGuest()
        {
            // GetJwt runs in this process, so the token is built with the Backend API's own
            // configuration, read from its build output.
            SystemConfiguration.Instance.Initialize(new SystemConfigurationFileAccessor(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../016_FennorixBackendAPI/bin/SystemConfiguration.config"))));
            // The token's claim is built with false, and the first check below expects the second
            // factor to be required.
            string token = new GuestToken { Email = "guest@example.org", TenantId = new Guid(TenantId), FlowId = flow, FlowStepId = step, FlowStepToId = stepTo, TwoFactorAuthentication = new TwoFactorAuthenticationClaim(false) }.GetJwt();
            Connector guest = Guest();

            Assert.True(guest.Get<bool>("DoesGuestTaskRequire2FA", new { token }));
            string waiting = guest.Put<string>("RequestGuestTask2FA", new { Token = token });
            // The code is the body of the notification queued to the guest.
            string code = Psql($"SELECT body FROM notification_queue WHERE flow_id = '{flow}' AND email = 'guest@example.org'");
            // The wrong code always differs from the mailed one: 111111 when the mailed code is
            // 000000, otherwise 000000.
            Assert.False(guest.Put<JObject>("ValidateGuestTask2FA", new { Token = waiting, Hotp = code == "000000" ? "111111" : "000000" })["Success"].Value<bool>());
            JObject validated = guest.Put<JObject>("ValidateGuestTask2FA", new { Token = waiting, Hotp = code });
            Assert.True(validated["Success"].Value<bool>());
            // The token answered after validation no longer requires the second factor.
            Assert.False(guest.Get<bool>("DoesGuestTaskRequire2FA", new { token = (string)validated["UpdatedToken"] }));

            // This template is not open to guests, so a guest's request for a new flow on it is
            // refused.
            Assert.Throws<NotAuthorizedException>(() => guest.Put<JObject>("GetNewGuestFlowRenderInfo", new { TemplateId = template }));
        }

        [Fact]
        public void ADocumentDatumOpensItsAttachmentAndACheckedOutAttachmentDownloadsItsCopy()
        {
            Connector connector = LogOn();
            Guid attachment = Guid.NewGuid(), data = Guid.NewGuid();
            Psql($"INSERT INTO template_data (id, tenant_id, package_id, name) VALUES ('{data}', '{TenantId}', '{template}', 'Contract')");
            connector.Post("UploadFlowAttachment", new { FlowId = flow, AttachId = attachment, Name = "a.txt", Content = Encoding.UTF8.GetBytes("signed") });
            // The datum's value has the form "<attachment id>-1-a.txt".
            var datum = new JObject { ["DataId"] = data, ["Values"] = new JArray(attachment + "-1-a.txt") };
            connector.Post("EditFlow", new JObject { ["FlowId"] = flow, ["FlowName"] = "A flow", ["Data"] = new JArray(datum) });
            // The attachment is checked out first so that a checked-out copy exists to download.
            connector.Put("CheckOutFlowAttachment", new { FlowId = flow, AttachId = attachment });

            // Instance 0 is the datum's first instance.
            JObject document = connector.Put<JObject>("OpenStartEventDocumentData", new { FlowId = flow, DataId = data, Instance = 0 });
            JObject copy = connector.Put<JObject>("DownloadCheckOutFlowAttachment", new { FlowId = flow, AttachId = attachment });

            Assert.Equal("signed", Encoding.UTF8.GetString(document["Content"].ToObject<byte[]>()));
            Assert.Equal("signed", Encoding.UTF8.GetString(copy["Content"].ToObject<byte[]>()));
        }

        [Fact]
        public void AShortenedLinkRedirectsToItsLink()
        {
            // A 10-character code from a fresh Guid keeps each run's row apart.
            string code = Guid.NewGuid().ToString("N").Substring(0, 10);
            Psql($"INSERT INTO linkcode (link, code, date_added) VALUES ('http://127.0.0.1/Flow/DisplayTaskAsGuest', '{code}', now())");

            // The redirect is read without a session, under empty ids.
            string link = new Connector(config, () => Guid.Empty, () => Guid.Empty).Get<string>("ShortenedLink/GetRedirectLink", new { code });

            Assert.Equal("http://127.0.0.1/Flow/DisplayTaskAsGuest", link);
        }

        /// <summary>
        /// Runs the SQL on the database the README creates; the first value it selects.
        /// </summary>
        internal static string Psql(string sql)
        {
            // ON_ERROR_STOP makes psql exit non-zero on the first failing statement, which raises
            // the exception below. -q and -At leave only bare selected values, one row per line.
            var start = new ProcessStartInfo("psql", "-h 127.0.0.1 -U fennorix -d fennorix -v ON_ERROR_STOP=1 -q -At")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // The password is given through the environment, because a prompt would stall psql
            // with its input redirected.
            start.EnvironmentVariables["PGPASSWORD"] = "fennorix";
            using (var psql = Process.Start(start))
            {
                psql.StandardInput.Write(sql);
                // Closing input ends the script, so psql runs it and exits.
                psql.StandardInput.Close();
                string output = psql.StandardOutput.ReadToEnd();
                string error = psql.StandardError.ReadToEnd();
                psql.WaitForExit();
                if (psql.ExitCode != 0)
                    throw new InvalidOperationException(error);
                // Only the first line is kept, trimmed. A script that selects nothing answers "".
                return output.Split('\n')[0].Trim();
            }
        }
    }
}
