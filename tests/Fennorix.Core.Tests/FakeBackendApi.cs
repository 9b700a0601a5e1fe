using System.Collections.Concurrent;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fennorix.Core.Tests;

/// <summary>
/// A 127.0.0.1 server in place of the Backend API (016), which does not run yet: it keeps each
/// request and answers the TaskAngular routes the way the controller's actions answer (the render
/// info, FlowResponse, RespondTaskResponse); a guest token past its exp claim fails as the API's
/// token binder fails, with the Web API error body.
/// </summary>
public sealed class FakeBackendApi : IAsyncDisposable
{
    private readonly WebApplication _app;

    /// <summary>
    /// Header values with several entries are joined into one string by StringValues.ToString.
    /// </summary>
    public record Request(string Method, string Path, Dictionary<string, string> Headers, string Body);

    /// <summary>
    /// Kestrel handles requests on pool threads, so the log must take concurrent writes.
    /// </summary>
    public ConcurrentQueue<Request> Requests { get; } = new();

    public Guid CustomFormId { get; set; }

    public string Url { get; }

    private FakeBackendApi(WebApplication app, string url)
    {
        _app = app;
        Url = url;
    }

    public static async System.Threading.Tasks.Task<FakeBackendApi> Start()
    {
        var builder = WebApplication.CreateSlimBuilder();
        // Port 0 lets the system pick a free port. The real address is read once the server has
        // started.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        var app = builder.Build();
        // The route must exist before the app is built into a running server, but the instance
        // needs the final URL. The handler therefore reads fake when a request arrives, and fake
        // is set before Start returns.
        FakeBackendApi? fake = null;
        app.Map("/{**path}", async context => await fake!.Answer(context));
        await app.StartAsync();
        // The address has no trailing slash, and "/" is added so relative paths combine under it.
        var url = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First() + "/";
        fake = new FakeBackendApi(app, url);
        return fake;
    }

    /// <summary>
    /// Throws unless the path was requested exactly once, so tests also check that the site made no
    /// repeated call.
    /// </summary>
    public Request Single(string path) => Requests.Single(r => r.Path == path);

    private async System.Threading.Tasks.Task Answer(HttpContext context)
    {
        using var reader = new StreamReader(context.Request.Body, Encoding.UTF8);
        // The leading slash is trimmed so the path matches the "TaskAngular/..." keys below.
        var request = new Request(context.Request.Method, context.Request.Path.Value!.TrimStart('/'), context.Request.Headers.ToDictionary(h => h.Key, h => h.Value.ToString()), await reader.ReadToEndAsync());
        Requests.Enqueue(request);

        object? answer = request.Path switch
        {
            "TaskAngular/GetNewFlowRenderInfo" => new
            {
                TemplateId = Guid.Parse(Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(request.Body)["templateId"]!),
                VersionId = Guid.NewGuid(),
                CustomFormId,
                TemplateName = "Purchase request",
                VersionName = "1.0",
                FlowDatas = new[]
                {
                    new { Id = Guid.NewGuid(), Name = "Due date", Value = "2025-11-27T10:00:00", Scope = 3,
                          Domain = new { Id = Guid.NewGuid(), MaxLength = 0, ControlConfiguration = new { RegularExpression = "" } } }
                },
                FlowRoles = Array.Empty<object>(),
                Scope = new { CommentScope = new { AllowAddition = true }, AttachmentsScope = new { MaxAttachmentSize = 10 } }
            },
            "TaskAngular/GetTaskRenderInfo" => TaskRenderInfo(Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(request.Body)),
            "TaskAngular/GetTaskResponseCustomFormFromDesignerId" => CustomFormId.ToString(),
            "TaskAngular/StartFlow" => new { FlowId = Guid.NewGuid(), FlowCorrelativeId = 41L, FlowName = "Purchase request 41" },
            "TaskAngular/RespondTask" => RespondTaskResponse(JObject.Parse(request.Body)),
            "TaskAngular/GetGuestTaskRenderInfo" when IsExpired(context.Request.Query["token"]!) => null,
            _ => null
        };

        // Any null answer, including an unmatched route, becomes a 500 with the Web API's error
        // shape.
        if (answer == null)
        {
            context.Response.StatusCode = StatusCodes.Status500InternalServerError;
            answer = new { Message = "An error has occurred.", ExceptionMessage = "The token has expired." };
        }
        context.Response.ContentType = "application/json";
        await context.Response.WriteAsync(JsonConvert.SerializeObject(answer));
    }

    private object TaskRenderInfo(Dictionary<string, Microsoft.Extensions.Primitives.StringValues> form) => new
    {
        FlowId = Guid.Parse(form["flowId"]!),
        FlowStepId = Guid.Parse(form["taskId"]!),
        FlowStepToId = Guid.Parse(form["taskToId"]!),
        CustomFormId,
        TaskName = "Approve the purchase",
        Subject = "Purchase request 41",
        Comments = new[] { new { Comment = "Urgent", UserName = "administrator", Response = "", FlowStepName = "Start", Date = "2025-11-27T10:00:00", Action = 1 } },
        ResponsesConfiguration = new { Responses = new[] { new { Key = "Approve", Value = "Approve" } }, ResponseKey = "" },
        Scope = new { CommentScope = new { AllowAddition = true }, AttachmentsScope = new { MaxAttachmentSize = 10 } }
    };

    private static object RespondTaskResponse(JObject body) => new
    {
        FlowId = (Guid)body["FlowId"]!,
        FlowStepId = (Guid)body["FlowStepId"]!,
        FlowStepToId = (Guid)body["FlowStepToId"]!
    };

    private static bool IsExpired(string token)
    {
        // The payload is the second dot-separated part, in base64url, and is mapped back to the
        // standard base64 alphabet.
        var payload = token.Split('.')[1].Replace('-', '+').Replace('_', '/');
        // Pads the length to a multiple of 4, e.g. length 10 gets 2 "=" and length 12 gets none.
        payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
        var exp = (long)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)))["exp"]!;
        // exp is in Unix seconds, and a token whose exp equals the current second is not yet
        // expired.
        return DateTimeOffset.FromUnixTimeSeconds(exp) < DateTimeOffset.UtcNow;
    }

    public async ValueTask DisposeAsync() => await _app.DisposeAsync();
}
