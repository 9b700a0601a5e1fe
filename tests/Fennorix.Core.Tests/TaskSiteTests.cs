/*
 * Runs the form host and the task site host in-process next to a FakeBackendApi server, each on
 * its own port. It checks what the task site sends to the back end and what it returns to its
 * client. InitializeAsync starts the back end, then the form host, then the site, since each later
 * host is given an earlier one's address. DisposeAsync stops them in reverse order and deletes the
 * form data folder. xUnit makes a new instance for each test, so each test has its own tenant,
 * session id and folder.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Core.Tests;

/// <summary>
/// The task site as its host runs it, its repositories calling a stand-in of the Backend API and
/// its custom forms read from the form application.
/// </summary>
public class TaskSiteTests : IAsyncLifetime
{
    private readonly Guid _tenantId = Guid.NewGuid();
    private readonly Guid _sessionId = Guid.NewGuid();
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "fennorix-forms-" + Guid.NewGuid());
    private FakeBackendApi _backend = null!;
    private Microsoft.AspNetCore.Builder.WebApplication _formApp = null!;
    private HttpClient _forms = null!;
    private Microsoft.AspNetCore.Builder.WebApplication _site = null!;
    private HttpClient _client = null!;

    public async System.Threading.Tasks.Task InitializeAsync()
    {
        _backend = await FakeBackendApi.Start();
        (_formApp, _forms) = await Hosts.Start(Fennorix.Form.Host.Program.CreateApp, $"--Forms:DataFolder={_dataFolder}");
        (_site, _client) = await Hosts.Start(Fennorix.Task.Angular.Site.Host.Program.CreateApp,
            "--Endpoints:FennorixBackend:Enabled=true",
            $"--Endpoints:FennorixBackend:Url={_backend.Url}",
            $"--Endpoints:FennorixForm:Url={_forms.BaseAddress}",
            "--App:SystemTimeZone=America/Argentina/Buenos_Aires");
        // Only TenantId is a default header at start; SessionId is added inside the flow test, so
        // the guest calls go out without one.
        _client.DefaultRequestHeaders.Add("TenantId", _tenantId.ToString());
    }

    public async System.Threading.Tasks.Task DisposeAsync()
    {
        await _site.DisposeAsync();
        await _formApp.DisposeAsync();
        await _backend.DisposeAsync();
        // Checked first because a test may end before the form host ever created the folder.
        if (Directory.Exists(_dataFolder))
            Directory.Delete(_dataFolder, true);
    }

    /// <summary>
    /// Walks one flow: render info for a new flow, start, task render info, answer. After each call
    /// it checks both the site's answer and the request the back end received for that route, read
    /// through _backend.Single.
    /// </summary>
    [Fact]
    public async System.Threading.Tasks.Task A_flow_is_started_and_its_task_answered_through_the_backend()
    {
        var created = await _forms.PostAsJsonAsync("api/Form/CreateForm", new { TemplateVersionId = Guid.NewGuid(), TenantId = _tenantId, Name = "Purchase form" });
        // The back end is given the id of the form just created in the form host, and the render
        // answers are expected to carry that form's name.
        _backend.CustomFormId = (Guid)JObject.Parse(await created.Content.ReadAsStringAsync())["ObjectId"]!;
        _client.DefaultRequestHeaders.Add("SessionId", _sessionId.ToString());
        var templateId = Guid.NewGuid();

        var renderAnswer = await _client.GetAsync($"api/Flow/GetNewFlowRenderInfo?templateId={templateId}");
        // DateParseHandling.None keeps dates as the exact strings the site sent, so the UTC text
        // can be compared as written.
        var renderInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(await renderAnswer.Content.ReadAsStringAsync(),
            new Newtonsoft.Json.JsonSerializerSettings { DateParseHandling = Newtonsoft.Json.DateParseHandling.None })!;
        Assert.True(renderAnswer.IsSuccessStatusCode, renderInfo.ToString());

        var renderRequest = _backend.Single("TaskAngular/GetNewFlowRenderInfo");
        // The site's GET reaches the back end as a PUT whose form-style body holds only the
        // template id.
        Assert.Equal("PUT", renderRequest.Method);
        Assert.Equal($"templateId={templateId}", renderRequest.Body);
        Assert.Equal(_sessionId.ToString(), renderRequest.Headers["SessionId"]);
        Assert.Equal(_tenantId.ToString(), renderRequest.Headers["TenantId"]);
        // A signed-in call carries no guest IP header; the guest test checks the reverse.
        Assert.False(renderRequest.Headers.ContainsKey("GuestUserIpAddress"));
        Assert.Equal("Purchase request", (string?)renderInfo["Entity"]!["TemplateName"]);
        Assert.Equal("Purchase form", (string?)renderInfo["Entity"]!["CustomForm"]!["Name"]);
        // The back end's system-zone wall clock (UTC-3) reaches the client as UTC.
        Assert.Equal("2025-11-27T13:00:00Z", (string?)renderInfo["Entity"]!["FlowDatas"]![0]!["Value"]);

        var dataId = Guid.NewGuid();
        var started = await _client.PostAsJsonAsync("api/Flow/StartFlow", new
        {
            VersionId = Guid.NewGuid(), TemplateId = templateId, FlowName = "", FlowDescription = "", Comment = "",
            DataIdsWithValues = new[] { new { Key = dataId, Value = "2025-11-27T13:00:00Z" } },
            Attachments = Array.Empty<object>()
        });
        var flow = JObject.Parse(await started.Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.OK, started.StatusCode);
        // Worked: 13:00Z in the configured SystemTimeZone, three hours behind UTC, is 10:00,
        // written with seven fractional digits and no offset.
        var startBody = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(_backend.Single("TaskAngular/StartFlow").Body,
            new Newtonsoft.Json.JsonSerializerSettings { DateParseHandling = Newtonsoft.Json.DateParseHandling.None })!;
        // The value goes back in the system zone, as the back end reads dates.
        Assert.Equal("2025-11-27T10:00:00.0000000", (string?)startBody["DataIdsWithValues"]![0]!["Value"]);
        // This flow id is the one sent in the task calls below.
        var flowId = (Guid)flow["Entity"]!["FlowId"]!;
        Assert.Equal(41, (int)flow["Entity"]!["FlowCorrelativeId"]!);

        var taskId = Guid.NewGuid();
        var taskToId = Guid.NewGuid();
        var taskAnswer = await _client.PostAsJsonAsync("api/FlowTask/GetTaskRenderInfo", new { FlowId = flowId, TaskId = taskId, TaskToId = taskToId });
        var task = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(await taskAnswer.Content.ReadAsStringAsync(),
            new Newtonsoft.Json.JsonSerializerSettings { DateParseHandling = Newtonsoft.Json.DateParseHandling.None })!;
        // The task render request goes out as a form-style body of the three ids in this order.
        Assert.Equal($"flowId={flowId}&taskId={taskId}&taskToId={taskToId}", _backend.Single("TaskAngular/GetTaskRenderInfo").Body);
        Assert.Equal(taskId, (Guid)task["Entity"]!["TaskId"]!);
        Assert.Equal("Purchase form", (string?)task["Entity"]!["CustomForm"]!["Name"]);
        // Comment dates are also turned from the back end's zone into UTC for the client.
        Assert.Equal("2025-11-27T13:00:00Z", (string?)task["Entity"]!["Comments"]![0]!["Date"]);

        var responded = await _client.PostAsJsonAsync("api/FlowTask/RespondTask", new
        {
            FlowId = flowId, TaskId = taskId, TaskToId = taskToId, ResponseKey = "Approve", Comment = "ok",
            DataIdsWithValues = Array.Empty<object>(), Attachments = Array.Empty<object>()
        });
        var response = JObject.Parse(await responded.Content.ReadAsStringAsync());
        // The back end receives FlowStepId and FlowStepToId for what the client sent as TaskId and
        // TaskToId.
        var respondBody = JObject.Parse(_backend.Single("TaskAngular/RespondTask").Body);
        Assert.Equal(taskId, (Guid)respondBody["FlowStepId"]!);
        Assert.Equal(taskToId, (Guid)respondBody["FlowStepToId"]!);
        Assert.Equal("Approve", (string?)respondBody["ResponseKey"]);
        Assert.Equal(flowId, (Guid)response["Entity"]!["FlowId"]!);
        Assert.Equal("TaskRespondedSuccessfully", (string?)response["Message"]);
    }

    /// <summary>
    /// The token's payload is built here as JSON with exp five minutes in the past; its first and
    /// last segments are fixed text.
    /// </summary>
    [Fact]
    public async System.Threading.Tasks.Task An_expired_guest_token_is_refused()
    {
        // Trimming '=' and swapping '+' and '/' for '-' and '_' turn standard base64 into the
        // base64url form JWT segments use.
        var payload = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{{\"email\":\"guest@example.org\",\"exp\":{DateTimeOffset.UtcNow.AddMinutes(-5).ToUnixTimeSeconds()}}}"))
            .TrimEnd('=').Replace('+', '-').Replace('/', '_');
        var token = $"eyJhbGciOiJIUzI1NiJ9.{payload}.c2ln";

        var answer = await _client.GetAsync($"api/FlowTask/GetGuestTaskRenderInfo?token={token}");

        // Even with this token the call reaches the back end, with a guest IP header and SessionId
        // equal to Guid.Empty since no session header was set; the client then gets 400 with
        // UnexpectedErrorLoadingTask.
        var request = _backend.Single("TaskAngular/GetGuestTaskRenderInfo");
        Assert.True(request.Headers.ContainsKey("GuestUserIpAddress"));
        Assert.Equal(Guid.Empty.ToString(), request.Headers["SessionId"]);
        Assert.Equal(HttpStatusCode.BadRequest, answer.StatusCode);
        Assert.Equal("UnexpectedErrorLoadingTask", (string?)JObject.Parse(await answer.Content.ReadAsStringAsync())["Message"]);
    }

    /// <summary>
    /// Calls the site's repository from its own service scope, skipping the controller, to see the
    /// exception itself: the site's message on top, the back end's message kept as InnerException.
    /// </summary>
    [Fact]
    public async System.Threading.Tasks.Task A_back_end_failure_keeps_the_back_ends_message_as_the_cause()
    {
        using var scope = _site.Services.CreateScope();
        var tasks = scope.ServiceProvider.GetRequiredService<Fennorix.Task.Angular.Site.Domain.Tasks.IFlowTaskRepository>();
        // Here the payload is plain base64 with only its padding trimmed.
        var token = "eyJhbGciOiJIUzI1NiJ9." + Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"exp\":0}")).TrimEnd('=') + ".c2ln";

        var failure = await Assert.ThrowsAsync<Fennorix.Task.Angular.Site.Domain.Exceptions.TaskResponseException>(() => tasks.GetGuestTaskRenderInfo(token));

        Assert.Equal("UnexpectedErrorLoadingTask", failure.Message);
        Assert.Equal("An error has occurred.", failure.InnerException?.Message);
    }
}
