/*
 * Loads task data and submits task responses through the backend. It normalizes submitted values
 * before sending and adjusts loaded render info after deserialization. Only
 * GetCustomFormIdFromTask picks the guest endpoint from the session by itself; the other guest
 * variants are separate methods that the caller chooses.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Fennorix.Task.Angular.Site.Domain.Localization;
using Fennorix.Task.Angular.Site.Domain.Tasks;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Tasks;

using System.Threading.Tasks;

public class FlowTaskRepository : FennorixBackendRepositoryBase, IFlowTaskRepository
{
    /// <summary>
    /// A second conversion service built from the same time-zone service, because the one in the
    /// base class is private.
    /// </summary>
    private readonly IDateTimeConversionService _dateTimeConversionService;

    public FlowTaskRepository(IConfiguration configuration, IQSession session,
        ILocalizationService localizationService, IHttpContextAccessor httpContextAccessor, ITimeZoneService timeZoneService) : base(configuration, session, localizationService,
        httpContextAccessor, timeZoneService)
    {
        _dateTimeConversionService = new DateTimeConversionService(timeZoneService);
    }

    public async Task<string?> GetCustomFormIdFromTask(Guid flowId, Guid taskId)
    {
        var customFormRequest = () => _client.GetCustomFormId(flowId, taskId);
        var guestCustomFormRequest = () => _client.GetGuestCustomFormId(flowId, taskId);
        var request = _isGuest ? guestCustomFormRequest : customFormRequest;

        // Failures here surface as ErrorGettingCustomFormId, not TaskResponseException.
        var response = await HandleRequest<ErrorGettingCustomFormId>(request, "UnexpectedErrorLoadingTask");
        return await DeserializeResponse<string?>(response);
    }

    public async Task<TaskRenderInfo?> GetTaskRenderInfo(Guid flowId, Guid taskId, Guid taskToId)
    {
        var response = await HandleRequest<TaskResponseException>(request: () => _client.GetTaskRenderInfo(flowId, taskId, taskToId), "UnexpectedErrorLoadingTask");

        var result = await DeserializeResponse<TaskRenderInfo>(response);
        // Runs after the JSON converter has already turned DateTime fields into UTC; it assumes
        // the body was not null.
        _dateTimeConversionService.AdjustTaskRenderInfoToUtc(result!);
        return result;
    }

    public async Task<GuestTaskRenderInfo?> GetGuestTaskRenderInfo(string token)
    {
        var response = await HandleRequest<TaskResponseException>(request: () => _client.GetGuestTaskRenderInfo(token), "UnexpectedErrorLoadingTask");

        var render = await DeserializeResponse<GuestTaskRenderInfo>(response);
        // Gets the same adjustment as the authenticated render info.
        _dateTimeConversionService.AdjustTaskRenderInfoToUtc(render!);

        return render;
    }

    public async Task<TaskResponseResult?> RespondTask(TaskResponseRequest taskResponse)
    {
        // This writes back into the caller's request object, so the caller sees the normalized
        // values after the call.
        taskResponse.DataIdsWithValues = NormalizeDataIdsWithValues(taskResponse.DataIdsWithValues);

        var respondTask = () => _client.RespondTask(taskResponse);
        // Responding failures use a different localization key from loading failures.
        var response = await HandleRequest<TaskResponseException>(respondTask, "UnexpectedErrorRespondingTask");
        return await DeserializeResponse<TaskResponseResult>(response);
    }

    public async Task<TaskResponseResult?> RespondTaskAsGuest(GuestTaskResponseRequest taskResponse)
    {
        // Normalized in the same way as RespondTask before it is sent to the guest endpoint.
        taskResponse.DataIdsWithValues = NormalizeDataIdsWithValues(taskResponse.DataIdsWithValues);

        var respondTask = () => _client.RespondTaskAsGuest(taskResponse);

        var response = await HandleRequest<TaskResponseException>(respondTask, "UnexpectedErrorRespondingTask");
        return await DeserializeResponse<TaskResponseResult>(response);
    }
}
