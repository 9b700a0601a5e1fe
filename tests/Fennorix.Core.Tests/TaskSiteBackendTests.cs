using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Core.Tests;

/// <summary>
/// The Backend API (016) served by WebHost under Mono on a free port of 127.0.0.1, over the
/// installation's PostgreSQL database, and the task site calling it.
/// </summary>
public sealed class BackendApiFixture : IAsyncLifetime
{
    public const string TenantId = "8f1c2d3e-0000-4000-8000-000000000001";
    public const string Administrator = "8f1c2d3e-0000-4000-8000-000000000002";
    /// <summary>
    /// Five levels up from the test output folder, so "stubs/..." resolves from the repository
    /// root.
    /// </summary>
    private static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
    private Process _api = null!;
    private Microsoft.AspNetCore.Builder.WebApplication _site = null!;

    public string Url { get; private set; } = null!;

    public HttpClient Site { get; private set; } = null!;

    public async System.Threading.Tasks.Task InitializeAsync()
    {
        // Binding to port 0 and stopping at once frees a port number for the child process to use.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var start = new ProcessStartInfo("mono", $"stubs/WebHost/bin/Debug/WebHost.exe 016_FennorixBackendAPI {port} /api") { WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true };
        // MONO_IOMAP=all makes Mono resolve paths without regard to case.
        start.Environment["MONO_IOMAP"] = "all";
        start.Environment["MONO_MANAGED_WATCHER"] = "disabled";
        _api = Process.Start(start)!;
        // Asynchronous reads keep the redirected pipes drained, so the child does not block on a
        // full output buffer.
        _api.BeginOutputReadLine();
        _api.BeginErrorReadLine();
        Url = $"http://127.0.0.1:{port}/api/";
        using var client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };
        // Any HTTP answer, even an error, means the host is up. Only connection failures are
        // retried, 120 times a second apart, after which the exception propagates.
        for (var tries = 0; ; tries++)
        {
            try
            {
                await client.GetAsync(Url + "Session/GetSessionInfo?sessionId=" + Guid.Empty);
                break;
            }
            catch (HttpRequestException) when (tries < 120)
            {
                await System.Threading.Tasks.Task.Delay(1000);
            }
        }

        (_site, Site) = await Hosts.Start(Fennorix.Task.Angular.Site.Host.Program.CreateApp,
            "--Endpoints:FennorixBackend:Enabled=true", $"--Endpoints:FennorixBackend:Url={Url}", "--Endpoints:FennorixForm:Url=http://127.0.0.1:9/");
    }

    /// <summary>
    /// A back-end session of the administrator.
    /// </summary>
    public async System.Threading.Tasks.Task<string> NewSession()
    {
        using var client = new HttpClient();
        // The back end takes the credentials as base64 of a JSON object, not as separate fields.
        var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"UserName\":\"administrator\",\"Password\":\"Fennorix.2026\"}"));
        var answer = await client.PostAsJsonAsync(Url + "Session/GetNewSession", new { Credentials = credentials, ToolName = "FennorixWebSite", TenantId });
        return (string)JObject.Parse(await answer.Content.ReadAsStringAsync())["SessionId"]!;
    }

    public static void Psql(string sql)
    {
        // ON_ERROR_STOP makes psql exit non-zero on the first failing statement, so the exit-code
        // assert catches it.
        var start = new ProcessStartInfo("psql", new[] { "-h", "127.0.0.1", "-U", "fennorix", "-d", "fennorix", "-v", "ON_ERROR_STOP=1", "-q", "-c", sql });
        // PGPASSWORD keeps psql from prompting, which would block the test.
        start.Environment["PGPASSWORD"] = "fennorix";
        using var psql = Process.Start(start)!;
        psql.WaitForExit();
        Assert.Equal(0, psql.ExitCode);
    }

    public async System.Threading.Tasks.Task DisposeAsync()
    {
        await _site.DisposeAsync();
        // Kill(true) also ends child processes of the host.
        _api.Kill(true);
        _api.Dispose();
    }
}

public class TaskSiteBackendTests(BackendApiFixture backend) : IClassFixture<BackendApiFixture>
{
    /// <summary>
    /// New ids per test instance let each test insert its own template rows into the shared
    /// database.
    /// </summary>
    private readonly string _template = Guid.NewGuid().ToString(), _version = Guid.NewGuid().ToString();

    /// <summary>
    /// A template's production version with one user step, which has no custom form.
    /// </summary>
    private string Template(string name, bool openToGuests)
    {
        var step = Guid.NewGuid();
        BackendApiFixture.Psql($"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES ('{_template}', '{BackendApiFixture.TenantId}', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Template', '{name}'), ('{_version}', '{BackendApiFixture.TenantId}', '{_template}', 'Version', 'V1');"
            + $" INSERT INTO template (id, production_version_id) VALUES ('{_template}', '{_version}'); INSERT INTO template_version (id, template_id, is_draft, allow_start_as_guest) VALUES ('{_version}', '{_template}', false, {openToGuests});"
            + $" INSERT INTO template_step (id, tenant_id, version_id, step_class_id, name) VALUES ('{step}', '{BackendApiFixture.TenantId}', '{_version}', '636d110f-0277-4cbb-9d81-d4ee38c9873d', 'Approve');");
        return step.ToString();
    }

    private async System.Threading.Tasks.Task<HttpResponseMessage> Send(HttpMethod method, string path, string? sessionId, object? body = null)
    {
        // GET requests go without a body.
        var request = new HttpRequestMessage(method, path) { Content = body == null ? null : JsonContent.Create(body) };
        request.Headers.Add("TenantId", BackendApiFixture.TenantId);
        // Without a session id the request reaches the back end as a guest.
        if (sessionId != null)
            request.Headers.Add("SessionId", sessionId);
        return await backend.Site.SendAsync(request);
    }

    private static async System.Threading.Tasks.Task<JObject> Entity(HttpResponseMessage answer)
    {
        var text = await answer.Content.ReadAsStringAsync();
        // The body is the failure message, so a refused call shows the back end's answer.
        Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
        return (JObject)JObject.Parse(text)["Entity"]!;
    }

    [Fact]
    public async System.Threading.Tasks.Task The_current_user_is_the_sessions_user()
    {
        var user = await Entity(await Send(HttpMethod.Get, "api/Session/GetCurrentUser", await backend.NewSession()));

        Assert.Equal(BackendApiFixture.Administrator, (string?)user["UserId"]);
        Assert.Equal("administrator", (string?)user["UserName"]);
    }

    [Fact]
    public async System.Threading.Tasks.Task A_task_without_a_custom_form_gives_its_render_info()
    {
        var templateStep = Template("Task site task", false);
        string flow = Guid.NewGuid().ToString(), task = Guid.NewGuid().ToString(), taskTo = Guid.NewGuid().ToString();
        // The step-to row assigns the task to the administrator, the user of the session that
        // reads it.
        BackendApiFixture.Psql($"INSERT INTO flow (id, tenant_id, template_version_id, name, status, starter_user_id) VALUES ('{flow}', '{BackendApiFixture.TenantId}', '{_version}', 'Task site', 0, '{BackendApiFixture.Administrator}');"
            + $" INSERT INTO flow_step (id, flow_id, template_step_id, name, status) VALUES ('{task}', '{flow}', '{templateStep}', 'Approve', 0);"
            + $" INSERT INTO flow_step_to (id, flow_step_id, flow_id, user_id, status) VALUES ('{taskTo}', '{task}', '{flow}', '{BackendApiFixture.Administrator}', 0);");

        var info = await Entity(await Send(HttpMethod.Post, "api/FlowTask/GetTaskRenderInfo", await backend.NewSession(), new { FlowId = flow, TaskId = task, TaskToId = taskTo }));

        Assert.Equal(task, (string?)info["TaskId"]);
        // The template step has no custom form, so CustomForm must be null rather than missing or
        // failing.
        Assert.Equal(JTokenType.Null, info["CustomForm"]!.Type);
    }

    [Fact]
    public async System.Threading.Tasks.Task The_start_form_carries_the_templates_name()
    {
        Template("Task site start", false);

        var info = await Entity(await Send(HttpMethod.Get, $"api/Flow/GetNewFlowRenderInfo?templateId={_template}", await backend.NewSession()));

        Assert.Equal("Task site start", (string?)info["TemplateName"]);
        Assert.Equal(_version, (string?)info["VersionId"]);
    }

    [Fact]
    public async System.Threading.Tasks.Task A_guest_is_refused_the_start_form_of_a_template_not_open_to_guests()
    {
        Template("Not for guests", false);

        var answer = await Send(HttpMethod.Get, $"api/Flow/GetNewFlowRenderInfo?templateId={_template}", null);

        // allow_start_as_guest is false, so a guest is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, answer.StatusCode);
        // Setting the flag on the same version must let the same guest request through.
        BackendApiFixture.Psql($"UPDATE template_version SET allow_start_as_guest = true WHERE id = '{_version}'");
        Assert.Equal("Not for guests", (string?)(await Entity(await Send(HttpMethod.Get, $"api/Flow/GetNewFlowRenderInfo?templateId={_template}", null)))["TemplateName"]);
    }
}
