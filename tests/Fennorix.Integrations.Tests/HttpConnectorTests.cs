using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Fennorix.Integrations.Atlassian.Jira;
using Fennorix.Integrations.FennorixAI;
using Fennorix.Integrations.Redmine;
using Fennorix.Integrations.Redmine.Objects;
using Fennorix.Integrations.TuID;
using Fennorix.Integrations.TuID.DTOs;
using Newtonsoft.Json.Linq;
using Qframework.Common.Exceptions;
using Xunit;
using static Fennorix.Integrations.Tests.LocalHttpServer;

namespace Fennorix.Integrations.Tests
{
    /// <summary>
    /// The connectors whose service URL is a parameter, each against a local server.
    /// </summary>
    public class HttpConnectorTests
    {
        [Fact]
        public void JiraCreatesTheIssueWithTheIdsItLooksUpAndReportsJiraErrors()
        {
            // Two issue types are both named "Task". The one scoped to project 99 belongs to
            // another project, so the id expected for Alpha is 3.
            using (var server = new LocalHttpServer(r =>
            {
                if (r.Path == "/rest/api/3/project/search/") return Reply(200, "{\"values\":[{\"id\":\"10\",\"name\":\"Alpha\"}]}");
                if (r.Path == "/rest/api/3/issuetype") return Reply(200, "[{\"id\":\"1\",\"name\":\"Task\",\"scope\":{\"project\":{\"id\":\"99\"}}},{\"id\":\"3\",\"name\":\"Task\"}]");
                if (r.Path == "/rest/api/3/issue") return Reply(201, "{\"id\":\"100\",\"key\":\"ALPHA-1\"}");
                // Any other path, here the comment call, gets Jira's error body with both
                // errorMessages and errors.
                return Reply(400, "{\"errorMessages\":[\"Issue does not exist\"],\"errors\":{\"body\":\"Field required\"}}");
            }))
            {
                var jira = new JiraCloud("me@example.org", "token", server.Url.TrimEnd('/'));

                // Project and issue type names match regardless of case. The empty label is
                // dropped.
                var created = jira.CreateIssue(new CreateIssueDTO { ProjectName = "alpha", IssueTypeName = "task", Summary = "Broken", Labels = { "", "x" } });

                Assert.Equal("ALPHA-1", created.Key);
                var post = server.Requests.Single(r => r.Method == "POST");
                // Basic authentication built from "email:token" encoded in UTF-8.
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("me@example.org:token")), post.Headers["Authorization"]);
                var fields = JObject.Parse(post.Body)["fields"];
                Assert.Equal("10", (string)fields["project"]["id"]);
                Assert.Equal("3", (string)fields["issuetype"]["id"]);
                Assert.Equal(new[] { "x" }, fields["labels"].Values<string>());
                // A priority that is not set must leave the field out rather than send null.
                Assert.Null(fields["priority"]);
                // The project search sends the name as given, in lower case, after a trailing
                // slash.
                Assert.Contains("project/search/?query=alpha", server.Requests.First().Path + server.Requests.First().Query);

                var error = Assert.IsType<FunctionalException>(Assert.Throws<AggregateException>(() => jira.AddComment("ALPHA-9", "hi")).InnerException);
                // Each error message, then each field error as "key: value", each followed by
                // "\n".
                Assert.Equal("Issue does not exist\nbody: Field required\n", error.Message);
            }
        }

        [Fact]
        public void JiraReportsAnErrorReplyWithoutABodyAsAFunctionalError()
        {
            // An error reply with an empty body must still map to FunctionalException, not fail
            // while reading the body.
            using (var server = new LocalHttpServer(r => Reply(401, "")))
            {
                var jira = new JiraCloud("me@example.org", "expired", server.Url.TrimEnd('/'));

                Assert.IsType<FunctionalException>(Assert.Throws<AggregateException>(() => jira.AddComment("ALPHA-9", "hi")).InnerException);
            }
        }

        [Fact]
        public void RedmineCreatesTheIssueUnderItsRootAndTurnsFailuresIntoFunctionalErrors()
        {
            // Any request not listed gets 404 with an empty body; the delete below relies on that.
            using (var server = new LocalHttpServer(r =>
            {
                switch (r.Method + " " + r.Path)
                {
                    case "GET /projects.json": return Reply(200, "{\"projects\":[{\"id\":5,\"name\":\"Alpha\",\"trackers\":[{\"id\":1,\"name\":\"Bug\"}]}]}");
                    case "GET /issue_statuses.json": return Reply(200, "{\"issue_statuses\":[{\"id\":2,\"name\":\"New\"}]}");
                    case "GET /enumerations/issue_priorities.json": return Reply(200, "{\"issue_priorities\":[{\"id\":4,\"name\":\"High\"}]}");
                    case "POST /issues.json": return Reply(201, "{\"issue\":{\"id\":77,\"subject\":\"Broken\"}}");
                    default: return Reply(404, "");
                }
            }))
            {
                var redmine = new RedmineConnector(server.Url, "key-1");

                // The names carry spaces and different case. They resolve to project 5, tracker 1,
                // status 2 and priority 4, and the null assignee must leave assigned_to_id out.
                int id = redmine.CreateIssue(new CreateRedmineIssueObject(" alpha ", "bug", "Broken", "NEW", "high", "Steps", null));

                Assert.Equal(77, id);
                var post = server.Requests.Single(r => r.Method == "POST");
                Assert.Equal("key-1", post.Headers["X-Redmine-API-Key"]);
                var issue = JObject.Parse(post.Body)["issue"];
                Assert.Equal(new[] { 5, 1, 2, 4 }, new[] { "project_id", "tracker_id", "status_id", "priority_id" }.Select(k => (int)issue[k]));
                Assert.Null(issue["assigned_to_id"]);

                var failure = Assert.Throws<AggregateException>(() => redmine.DeleteIssue(77));
                Assert.IsType<FunctionalException>(failure.InnerException);
            }
        }

        [Fact]
        public void SlackWebhookPostsTheTextAndMapsRefusalsByStatus()
        {
            // The handler reads this variable on each request, so changing it below changes the
            // status of the next reply.
            var status = HttpStatusCode.OK;
            using (var server = new LocalHttpServer(r => Reply((int)status, "ok")))
            {
                var webhook = new Slack.ChannelWebhook(server.Url + "services/T1/B2");

                // The quotes and the newline must be escaped in the JSON and arrive unchanged.
                webhook.PostMessage("say \"hi\"\nbye");

                var received = server.Requests.Single();
                Assert.Equal("/services/T1/B2", received.Path);
                Assert.Equal("say \"hi\"\nbye", (string)JObject.Parse(received.Body)["text"]);

                status = HttpStatusCode.Forbidden;
                // 403 is a functional refusal.
                Assert.IsType<FunctionalException>(Assert.Throws<AggregateException>(() => webhook.PostMessage("x")).InnerException);
                status = HttpStatusCode.InternalServerError;
                // A 500 is a technical failure.
                Assert.IsType<TechnicalException>(Assert.Throws<AggregateException>(() => webhook.PostMessage("x")).InnerException);
                // Text that is not valid JSON is refused as a functional error.
                Assert.IsType<FunctionalException>(Assert.Throws<AggregateException>(() => webhook.PostMessageFormatted("{not json")).InnerException);
            }
        }

        [Fact]
        public void TeamsWebhookPostsTheMessageAsText()
        {
            using (var server = new LocalHttpServer(r => Reply(200, "1")))
            {
                new Microsoft.Teams.ChannelWebhook(server.Url + "webhookb2/abc").PostMessage("line \"1\"\nline 2");

                var received = server.Requests.Single();
                Assert.Equal("POST", received.Method);
                Assert.StartsWith("application/json", received.ContentType);
                Assert.Equal("line \"1\"\nline 2", (string)JObject.Parse(received.Body)["text"]);
            }
        }

        [Fact]
        public void SummarizerPostsTheFileWithItsDefaultLengthAndReturnsTheSummaryOrTheFunctionError()
        {
            // The handler reads these on each request, so they can be changed before the second
            // call.
            string answer = "{\"summary\":\"Short text.\"}";
            int status = 200;
            using (var server = new LocalHttpServer(r => Reply(status, answer)))
            {
                var summarizer = new SummarizerConnection();

                // A length of 0 must send the default length, 5, as a multipart field.
                string summary = summarizer.SummarizeAsync(Encoding.UTF8.GetBytes("long text"), "notes.txt", "meeting", 0, server.Url + "api/summarize").Result;

                Assert.Equal("Short text.", summary);
                var received = server.Requests.Single();
                Assert.StartsWith("multipart/form-data", received.ContentType);
                Assert.Contains("filename=notes.txt", received.Body);
                Assert.Contains("long text", received.Body);
                Assert.Matches("name=length\\s+5", received.Body);

                status = 400;
                answer = "{\"error\":\"File too large\"}";
                // The handler ignores the path, so the server root works. The "error" text of a
                // 400 becomes the exception message.
                var error = Assert.IsType<FunctionalException>(Assert.Throws<AggregateException>(() => summarizer.SummarizeAsync(new byte[1], "a.pdf", "c", 3, server.Url).Result).InnerException);
                Assert.Equal("File too large", error.Message);
            }
        }

        [Fact]
        public void TuIDCreatesTheSignProcessWithATokenAndReportsTheProcessStatus()
        {
            using (var server = new LocalHttpServer(r =>
            {
                switch (r.Method + " " + r.Path)
                {
                    // The "main" passed to the constructor appears in the token path.
                    case "POST /trustedx-authserver/oauth/main/token": return Reply(200, "{\"access_token\":\"tk\",\"token_type\":\"Bearer\"}");
                    case "POST /trustedx-resources/esignsp/v2/signer_processes":
                        // Two pending tasks, of which only the first has a url. Pending is
                        // expected to be the first one.
                        return Reply(201, "{\"id\":\"sp1\",\"tasks\":{\"pending\":[{\"id\":\"t1\",\"url\":\"https://sign/t1\"},{\"id\":\"t2\"}]},\"documents\":[{\"id\":\"d1\"}]}");
                    // "finished" maps to Signed. An unknown id gets 404 and must map to NotFound
                    // rather than throw.
                    case "GET /trustedx-resources/esignsp/v2/signer_processes/sp1": return Reply(200, "{\"id\":\"sp1\",\"result\":{\"status\":\"finished\"}}");
                    default: return Reply(404, "{\"error\":\"not_found\"}");
                }
            }))
            {
                // The second argument goes into the token request unchanged, after "Basic ".
                var tuId = new TuIDConnector(server.Url, "YXBpOmtleQ==", "main");

                // Page " LAST " must be sent trimmed and in lower case as "last".
                var created = tuId.CreateSignProcess(new CreateSignProcessDTO { Document = new byte[] { 37, 80, 68, 70 }, Page = " LAST ", SignatureXPosition = 10, SignatureWidth = 100, SignatureHeight = 40 });

                Assert.Equal("sp1", created.Id);
                Assert.Equal("https://sign/t1", created.Tasks.Pending.Url);
                Assert.Equal("d1", created.Document.Id);
                var requests = server.Requests.ToList();
                Assert.Equal("Basic YXBpOmtleQ==", requests[0].Headers["Authorization"]);
                Assert.Contains("grant_type=client_credentials", requests[0].Body);
                Assert.Equal("Bearer tk", requests[1].Headers["Authorization"]);
                Assert.Contains("\"number\":\"last\"", requests[1].Body);
                Assert.Contains("%PDF", requests[1].Body);

                Assert.Equal(SingProcessStatusDTO.Signed, tuId.GetSignProcessStatus(new GetSignProcessStatusDTO { SignProcessId = "sp1" }).Status);
                Assert.Equal(SingProcessStatusDTO.NotFound, tuId.GetSignProcessStatus(new GetSignProcessStatusDTO { SignProcessId = "sp2" }).Status);
                // An empty document is refused with a FunctionalException thrown directly.
                Assert.Throws<FunctionalException>(() => tuId.CreateSignProcess(new CreateSignProcessDTO { Document = new byte[0] }));
            }
        }

        /// <summary>Runs nothing posted to it while its thread is blocked in a call, as a UI thread.</summary>
        private sealed class BlockedThreadContext : SynchronizationContext
        {
            /// <summary>
            /// Drops every callback. A continuation that waits for this context never runs, so a
            /// blocking call that depends on one would hang.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
            }
        }

        [Fact]
        public void TuIDCreatesTheSignProcessWhenCalledFromAThreadWithASynchronizationContext()
        {
            using (var server = new LocalHttpServer(r => r.Path.EndsWith("/token")
                ? Reply(200, "{\"access_token\":\"tk\",\"token_type\":\"Bearer\"}")
                : Reply(201, "{\"id\":\"sp1\",\"tasks\":{\"pending\":[{\"id\":\"t1\"}]},\"documents\":[{\"id\":\"d1\"}]}")))
            {
                var tuId = new TuIDConnector(server.Url, "YXBpOmtleQ==", "main");
                object outcome = null;
                // A separate thread, so the context is set only there. It is a background thread,
                // so a hang cannot keep the test process alive.
                var caller = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new BlockedThreadContext());
                    try { outcome = tuId.CreateSignProcess(new CreateSignProcessDTO { Document = new byte[] { 37, 80, 68, 70 } }).Id; }
                    catch (Exception ex) { outcome = ex; }
                }) { IsBackground = true };
                caller.Start();

                // A hang fails the test after 30 seconds instead of blocking it.
                Assert.True(caller.Join(TimeSpan.FromSeconds(30)));
                // outcome holds either the id or the exception, so a failure shows up in this
                // comparison.
                Assert.Equal("sp1", outcome);
            }
        }
    }
}
