using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Xml.Linq;
using Fennorix.BusinessLayer.Messages.Flows;
using Newtonsoft.Json.Linq;
using Qframework.Common.DataLayer;
using Xunit;

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// A task a flow run addresses to a work queue, as the public services list it: the REST API
    /// and the ASMX services, served by WebHost over the Backend API.
    /// </summary>
    [Collection("Host")]
    public class WorkQueueTests
    {
        /// <summary>
        /// The SOAP replies put TaskId in the tempuri namespace; a search without it finds nothing.
        /// </summary>
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };

        /// <summary>
        /// Hosts a site folder from four levels above the test binaries on a free port. With no
        /// backend, the folder is served under /api. Otherwise bin, the *.as?x files (such as .asmx
        /// or .asax) and Web.config are copied to a temp folder, the config points at the given
        /// backend, and the copy is served at the root.
        /// </summary>
        private static string Serve(string folder, string backend)
        {
            var port = FreePort();
            var site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..", folder));
            if (backend != null)
            {
                var copy = Path.Combine(Path.GetTempPath(), "fennorix-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(copy, "bin"));
                foreach (var file in Directory.GetFiles(Path.Combine(site, "bin")))
                    File.Copy(file, Path.Combine(copy, "bin", Path.GetFileName(file)));
                foreach (var file in Directory.GetFiles(site, "*.as?x"))
                    File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
                // The replaced text must equal the backend URL in the site's Web.config exactly,
                // or the copy keeps calling that address.
                File.WriteAllText(Path.Combine(copy, "Web.config"), File.ReadAllText(Path.Combine(site, "Web.config")).Replace("http://127.0.0.1:8090/api", backend));
                site = copy;
            }
            WebHost.Server.Start(site, port, backend == null ? "/api" : "/");
            return "http://127.0.0.1:" + port + (backend == null ? "/api" : "/");
        }

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free port. The probe is stopped so the site can bind that
            // port.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Builds a SOAP 1.1 call with the method in the tempuri namespace. Parameters are inserted
        /// as raw XML, so they must already be well formed. A non-success reply fails the test with
        /// the method name and the body.
        /// </summary>
        private static string Soap(string asmx, string method, string parameters)
        {
            var envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + method + " xmlns=\"http://tempuri.org/\">" + parameters + "</" + method + "></soap:Body></soap:Envelope>";
            var request = new HttpRequestMessage(HttpMethod.Post, asmx + "WebQueue.asmx") { Content = new StringContent(envelope, Encoding.UTF8, "text/xml") };
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("administrator:Fennorix.2026")));
            request.Headers.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
            var reply = Client.SendAsync(request).Result;
            var text = reply.Content.ReadAsStringAsync().Result;
            Assert.True(reply.IsSuccessStatusCode, method + ": " + text);
            return text;
        }

        private static string[] SoapTasks(string asmx, string method, Guid queue)
        {
            return XDocument.Parse(Soap(asmx, method, "<workQueueId>" + queue + "</workQueueId>")).Descendants(Tempuri + "TaskId").Select(e => e.Value).ToArray();
        }

        private static string[] RestTasks(string rest, string token, string method, Guid queue)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, rest + "api/WebQueue/" + method + "?workQueueId=" + queue);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var text = Client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
            return JArray.Parse(text).Select(task => (string)task["TaskId"]).ToArray();
        }

        [Fact]
        public void TheQueuesTaskOfAFlowRunIsListedUnassignedThenAsMineOnceCheckedOutUntilCheckedIn()
        {
            var queue = Guid.NewGuid();
            // The queue is created directly as a work-queue organization node in the test tenant,
            // under a fixed parent.
            using (var context = new DataAccessContext())
                DataAccessHelper.ExecuteNonQuery("INSERT INTO organization_node (id, tenant_id, parent_id, name, is_work_queue) VALUES (@id, '8f1c2d3e-0000-4000-8000-000000000001', '11111111-1111-1111-1111-111111111111', 'Queue', true)", context,
                    DataAccessHelper.CreateParameter(context, "id", queue));
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            FlowResponse flow = FlowRunTests.Start(version, "150", responder: queue);
            FlowStepMessage task = FlowRunTests.WaitingTask(flow.FlowId);
            // The backend starts first because both public sites need its URL written into their
            // Web.config.
            var backend = Serve("016_FennorixBackendAPI", null);
            string rest = Serve("066_FennorixWebServicesAPI", backend), asmx = Serve("065_FennorixWebServices", backend);
            // Password grant; its tenantId must be the tenant the queue and the flow were created
            // in.
            var token = (string)JObject.Parse(Client.PostAsync(rest + "Token", new StringContent("grant_type=password&userLogon=administrator&password=Fennorix.2026&tenantId=8f1c2d3e-0000-4000-8000-000000000001",
                Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result)["access_token"];
            var taskId = task.FlowStepId.ToString();
            var ids = $"<flowId>{flow.FlowId}</flowId><taskId>{task.FlowStepId}</taskId><taskToId>{task.StepTos.Single().FlowStepToId}</taskToId>";

            Assert.Equal(new[] { taskId }, SoapTasks(asmx, "GetUnassignedWorkQueueTasks", queue));
            Assert.Equal(new[] { taskId }, RestTasks(rest, token, "GetUnassignedWorkQueueTasks", queue));
            // Check-out moves the task from unassigned to mine, and check-in moves it back. SOAP
            // and REST are mixed to show that both read the same state.
            Soap(asmx, "CheckOutTask", ids);
            Assert.Empty(SoapTasks(asmx, "GetUnassignedWorkQueueTasks", queue));
            Assert.Equal(new[] { taskId }, SoapTasks(asmx, "GetMyWorkQueueTasks", queue));
            Assert.Equal(new[] { taskId }, RestTasks(rest, token, "GetMyWorkQueueTasks", queue));
            Soap(asmx, "CheckInTask", ids);
            Assert.Equal(new[] { taskId }, RestTasks(rest, token, "GetUnassignedWorkQueueTasks", queue));
            Assert.Empty(RestTasks(rest, token, "GetMyWorkQueueTasks", queue));
        }
    }
}
