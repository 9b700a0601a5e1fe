/*
 * Sends the site's task, flow, attachment, role-member and form calls to one backend over HTTP and
 * hands back the raw HttpResponseMessage without checking its status. Each instance owns a single
 * HttpClient whose base address and TenantId/SessionId headers are fixed at construction, so an
 * instance is tied to one tenant and session. Public methods pick a relative URL and a body, then
 * go through the private GetRequestMessage/GetGuestRequestMessage builders. Key-value lists become
 * form-url-encoded bodies, other objects become JSON using the injected serializer settings, and
 * GET calls carry no body. Every request passes through WithCurrentLanguage with the HTTP context
 * accessor, and guest builders also add a GuestUserIpAddress header holding the IP captured at
 * construction.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Fennorix.Task.Angular.Site.Domain.Attachments.Models;
using Fennorix.Task.Angular.Site.Domain.Flows;
using Fennorix.Task.Angular.Site.Domain.Tasks;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Extensions;
using System.Net.Http.Headers;
using System.Text;

namespace Fennorix.Task.Angular.Site.Infrastructure.FennorixIntegration.FennorixIntegrationServices;

public class BackendClient
{
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly JsonSerializerSettings _jsonSettings;

    /// <summary>
    /// Created in the constructor and used by every public method to send its request, so its
    /// default headers and base address apply to all calls made through this instance.
    /// </summary>
    private HttpClient _httpClient { get; set; }
    private Guid TenantId { get; set; }
    private string ClientIpAddress { get; set; }

    /// <summary>
    /// sessionId is not stored as a field and exists afterwards only as a default request header.
    /// The injected jsonSettings decide how every object body is serialized.
    /// </summary>
    public BackendClient(Guid tenantId, Guid sessionId, string baseUrl, string clientIpAddress, IHttpContextAccessor httpContextAccessor, JsonSerializerSettings jsonSettings)
    {
        // Request URIs in this class are relative and are resolved against this base address by
        // standard Uri rules. With a base of ".../api/" the path "TaskAngular/StartFlow" is
        // appended, but without the trailing slash the last segment of the base is replaced. new
        // Uri throws on a null or relative baseUrl.
        _httpClient = new HttpClient
        {
            BaseAddress = new Uri(baseUrl)
        };
        TenantId = tenantId;
        ClientIpAddress = clientIpAddress;
        _httpContextAccessor = httpContextAccessor;
        // Default headers are added once here and are sent with every request, guest or not.
        _httpClient.DefaultRequestHeaders.Add("TenantId", TenantId.ToString());
        _httpClient.DefaultRequestHeaders.Add("SessionId", sessionId.ToString());
        _jsonSettings = jsonSettings;
    }


    #region Task

    public async Task<HttpResponseMessage> GetNewFlowRenderInfo(Guid templateId)
    {
        var content = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("templateId", templateId.ToString())
        };

        // The template id is sent as a form field in a PUT body, not as a query parameter, so the
        // backend must read it from the form.
        var requestMessage = GetRequestMessage(HttpMethod.Put, $"TaskAngular/GetNewFlowRenderInfo", content);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> GetNewGuestFlowRenderInfo(Guid templateId)
    {
        var content = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("templateId", templateId.ToString())
        };

        var requestMessage = GetGuestRequestMessage(HttpMethod.Put, $"TaskAngular/GetNewGuestFlowRenderInfo", content);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> GetTaskRenderInfo(Guid flowId, Guid taskId, Guid taskToId)
    {
        var content = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("flowId", flowId.ToString()),
            new KeyValuePair<string, string>("taskId", taskId.ToString()),
            new KeyValuePair<string, string>("taskToId", taskToId.ToString()),
        };

        var requestMessage = GetRequestMessage(HttpMethod.Put, $"TaskAngular/GetTaskRenderInfo", content);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> GetGuestTaskRenderInfo(string token)
    {
        // The guest token is placed in the query string exactly as given, because this GET request
        // has no body to carry it.
        var url = $"TaskAngular/GetGuestTaskRenderInfo?token={token}";

        var requestMessage = GetGuestRequestMessage(HttpMethod.Get, url);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> GetCustomFormId(Guid flowId, Guid taskId)
    {
        // The caller's taskId is sent under the backend's parameter name flowStepId. GUIDs format
        // without characters that need escaping in a URL.
        var url = $"TaskAngular/GetTaskResponseCustomFormFromDesignerId?flowId={flowId}&flowStepId={taskId}";
        var requestMessage = GetRequestMessage(HttpMethod.Get, url);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> GetGuestCustomFormId(Guid flowId, Guid taskId)
    {
        var url = $"TaskAngular/GetGuestTaskResponseCustomFormFromDesignerId?flowId={flowId}&flowStepId={taskId}";
        var requestMessage = GetGuestRequestMessage(HttpMethod.Get, url);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> RespondTask(TaskResponseRequest responseRequest)
    {
        var url = $"TaskAngular/RespondTask";

        // The request object is serialized to a JSON body with _jsonSettings, since it is not a
        // key-value list.
        var requestMessage = GetRequestMessage(HttpMethod.Post, url, responseRequest);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> RespondTaskAsGuest(GuestTaskResponseRequest responseRequest)
    {
        var url = $"TaskAngular/RespondTaskAsGuest";

        var requestMessage = GetGuestRequestMessage(HttpMethod.Post, url, responseRequest);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);

    }

    public async Task<HttpResponseMessage> UploadTempAttachmentAsync(TempAttachmentMessage attachmentMessage)
    {
        var requestMessage = GetRequestMessage(HttpMethod.Post, $"WebSite/UploadTempAttachment", attachmentMessage);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> UploadTempAttachmentAsGuestAsync(TempAttachmentMessage attachmentMessage)
    {
        var requestMessage = GetGuestRequestMessage(HttpMethod.Post, $"WebSite/UploadTempAttachmentAsGuest", attachmentMessage);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    /// <summary>
    /// The filter text and a fixed criterion code are sent together as form fields.
    /// </summary>
    public async Task<HttpResponseMessage> GetDomainDataSourceData(Guid domainId, Guid versionId, string filter)
    {
        var content = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("domainId", domainId.ToString()),
            new KeyValuePair<string, string>("versionId", versionId.ToString()),
            new KeyValuePair<string, string>("filterDescriptionString", filter ?? string.Empty),
            new KeyValuePair<string, string>("filterDescriptionCriterion", ListFilterOperatorContains)   //Contains
        };

        var requestMessage = GetGuestRequestMessage(HttpMethod.Put, "WebSite/GetDomainDataSourceData", content);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> GetDomainDataSourceDataAsGuest(Guid domainId, Guid versionId, string filter)
    {
        var content = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("domainId", domainId.ToString()),
            new KeyValuePair<string, string>("versionId", versionId.ToString()),
            new KeyValuePair<string, string>("filterDescriptionString", filter ?? string.Empty),
            new KeyValuePair<string, string>("filterDescriptionCriterion", ListFilterOperatorContains)   //Contains
        };

        var requestMessage = GetGuestRequestMessage(HttpMethod.Put, "WebSite/GetDomainDataSourceDataAsGuest", content);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> GetPossibleRoleMembers(Guid templateRoleId, Guid versionId, string searchTerm)
    {
        var content = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("roleId", templateRoleId.ToString()),
            new KeyValuePair<string, string>("versionId", versionId.ToString()),
            new KeyValuePair<string, string>("search", searchTerm),
        };

        var url = "WebSite/GetTemplateRoleMembersOptions";
        var requestMessage = GetRequestMessage(HttpMethod.Put, url, content);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> GetPossibleRoleMembersAsGuest(Guid templateRoleId, Guid versionId, string searchTerm)
    {
        var content = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("roleId", templateRoleId.ToString()),
            new KeyValuePair<string, string>("versionId", versionId.ToString()),
            new KeyValuePair<string, string>("search", searchTerm),
        };

        var url = "WebSite/GetTemplateRoleMembersOptionsAsGuest";
        var requestMessage = GetGuestRequestMessage(HttpMethod.Put, url, content);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> StartFlowAsGuest(StartFlowAsGuestRequest req)
    {
        var url = $"TaskAngular/StartFlowAsGuest";

        var requestMessage = GetGuestRequestMessage(HttpMethod.Post, url, req);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> StartFlow(StartFlowRequest req)
    {
        var url = $"TaskAngular/StartFlow";

        var requestMessage = GetRequestMessage(HttpMethod.Post, url, req);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> DownloadFlowAttachment(DownloadFlowAttachmentRequest input)
    {
        var url = "WebSite/DownloadAttachment";

        var requestMessage = GetRequestMessage(HttpMethod.Put, url, input);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> DownloadFlowAttachmentAsGuest(DownloadFlowAttachmentAsGuestRequest input)
    {
        var url = "WebSite/DownloadGuestTaskAttachment";

        var requestMessage = GetGuestRequestMessage(HttpMethod.Put, url, input);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    /// <summary>
    /// taskId and taskToId go out as flowStepId and flowStepToId. The version int is written with
    /// ToString in the current culture.
    /// </summary>
    public async Task<HttpResponseMessage> DeleteAttachment(Guid flowId, Guid taskId, Guid taskToId, Guid attachId, int version)
    {
        var content = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("flowId", flowId.ToString()),
            new KeyValuePair<string, string>("attachId", attachId.ToString()),
            new KeyValuePair<string, string>("version", version.ToString()),
            new KeyValuePair<string, string>("flowStepId", taskId.ToString()),
            new KeyValuePair<string, string>("flowStepToId", taskToId.ToString())
        };

        var url = "WebSite/DeleteTaskAttachment";
        var requestMessage = GetRequestMessage(HttpMethod.Put, url, content);

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    #endregion

    #region Forms

    public async Task<HttpResponseMessage> GetCurrentUser()
    {
        // No body is attached, so only the default headers and the language step travel with this
        // GET.
        var requestMessage = GetRequestMessage(HttpMethod.Get, $"Forms/GetCurrentUser");

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    public async Task<HttpResponseMessage> GetGuestTimeZone()
    {
        // Uses the no-body guest builder, so the GuestUserIpAddress header is present even though
        // nothing else identifies the guest.
        var requestMessage = GetGuestRequestMessage(HttpMethod.Get, $"Forms/GetGuestTimeZone");

        return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Criterion code sent as filterDescriptionCriterion by both domain data source calls. Changing
    /// it alters the filtering the backend applies to every such lookup.
    /// </summary>
    private const string ListFilterOperatorContains = "7";

    /// <summary>
    /// Chosen by overload resolution whenever the argument is statically a List of string pairs.
    /// FormUrlEncodedContent percent-encodes keys and values, so callers pass raw text.
    /// </summary>
    private static FormUrlEncodedContent GetRequestContent(List<KeyValuePair<string, string>> content)
    {
        return new FormUrlEncodedContent(content);
    }

    /// <summary>
    /// Picked for every other argument type, including a list typed as object. That case would be
    /// sent as JSON, not as a form, because the static type decides the overload.
    /// </summary>
    private StringContent GetRequestContent(object content)
    {
        return new StringContent(JsonConvert.SerializeObject(content, _jsonSettings), Encoding.UTF8, "application/json");
    }

    /// <summary>
    /// Applies the language step last, so it runs after the body is set. It returns the same
    /// message, which the public methods send unchanged.
    /// </summary>
    private HttpRequestMessage GetRequestMessage(HttpMethod method, string requestUri, List<KeyValuePair<string, string>> content)
    {
        return new HttpRequestMessage(method, requestUri)
        {
            Content = GetRequestContent(content)
        }.WithCurrentLanguage(_httpContextAccessor);
    }

    /// <summary>
    /// Builds the ordinary message first and then adds the guest IP header, so guest form requests
    /// differ from user ones only by that header.
    /// </summary>
    private HttpRequestMessage GetGuestRequestMessage(HttpMethod method, string requestUri, List<KeyValuePair<string, string>> content)
    {
        return GetRequestMessage(method, requestUri, content)
        .WithHeader("GuestUserIpAddress", ClientIpAddress);
    }

    private HttpRequestMessage GetRequestMessage(HttpMethod method, string requestUri, object content)
    {
        return new HttpRequestMessage(method, requestUri)
        {
            Content = GetRequestContent(content)
        }.WithCurrentLanguage(_httpContextAccessor);
    }

    /// <summary>
    /// JSON-body counterpart of the guest builder above, with the same order of language step then
    /// IP header.
    /// </summary>
    private HttpRequestMessage GetGuestRequestMessage(HttpMethod method, string requestUri, object content)
    {
        return GetRequestMessage(method, requestUri, content)
            .WithHeader("GuestUserIpAddress", ClientIpAddress);
    }

    private HttpRequestMessage GetRequestMessage(HttpMethod method, string requestUri)
    {
        return new HttpRequestMessage(method, requestUri)
            .WithCurrentLanguage(_httpContextAccessor);
    }

    /// <summary>
    /// Has no user counterpart to delegate to with an empty body, so it builds the message itself.
    /// It adds the IP header before the language step.
    /// </summary>
    private HttpRequestMessage GetGuestRequestMessage(HttpMethod method, string requestUri)
    {
        return new HttpRequestMessage(method, requestUri)
            .WithHeader("GuestUserIpAddress", ClientIpAddress)
            .WithCurrentLanguage(_httpContextAccessor);
    }

    #endregion

}
