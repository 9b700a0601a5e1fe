/*
 * Serves the task screens. It loads what a task needs to render, for signed-in users by flow and
 * task ids and for guests by token, attaches the task's custom form, and records responses. Each
 * method converts DTOs with Mapper, delegates to the task or form manager, and wraps the result
 * with a localized message in an EntityActionResultDto. Guest responses carry the tenant of the
 * current session.
 */
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.InputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;
using Fennorix.Task.Angular.Site.Domain.Tasks;
using Fennorix.Task.Angular.Site.Domain.Forms;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Application.Tasks;

public class FlowTaskAppService(
    IFlowTaskManager taskManager,
    ICustomFormManager customFormManager,
    IQSession session) : FennorixTaskAngularSiteAppServiceBase, IFlowTaskAppService
{
    private readonly IFlowTaskManager _taskManager = taskManager;
    private readonly ICustomFormManager _customFormManager = customFormManager;
    private readonly IQSession _session = session;

    /// <summary>
    /// Makes two task-manager calls with the same flow and task ids: one for the render data and
    /// one for the form code.
    /// </summary>
    public async System.Threading.Tasks.Task<EntityActionResultDto<TaskRenderInfoOutputDto>> GetTaskRenderInfo(FlowTaskToInputDto taskToInputDto)
    {
        var task = await _taskManager.GetTaskRenderInfo(
            taskToInputDto.FlowId,
            taskToInputDto.TaskId,
            taskToInputDto.TaskToId);

        var formCodeForTask = await _taskManager.GetCustomFormIdFromTask(taskToInputDto.FlowId, taskToInputDto.TaskId);

        // A task without a custom form has no form code, and gets no form.
        var customForm = await _customFormManager.GetCustomForm(Guid.TryParse(formCodeForTask, out var formId) ? formId : null);

        var dto = Mapper.Map<TaskRenderInfoOutputDto>(task);

        // The form is fetched separately, so it is assigned to the DTO after mapping.
        dto.CustomForm = Mapper.Map<CustomFormOutputDto>(customForm);

        return new EntityActionResultDto<TaskRenderInfoOutputDto>
        {
            Message = Localize("TaskRenderInfoObtained"),

            Entity = dto
        };
    }

    public async System.Threading.Tasks.Task<EntityActionResultDto<GuestTaskRenderInfoOutputDto>> GetGuestTaskRenderInfo(string token)
    {
        var task = await _taskManager.GetGuestTaskRenderInfo(token);

        // The flow and task ids come from the token lookup, so that call has to happen first.
        var formCodeForTask = await _taskManager.GetCustomFormIdFromTask(task.FlowId, task.TaskId);

        // As for signed-in users, a form code that is not a GUID, such as "abc", passes null.
        var customForm = await _customFormManager.GetCustomForm(Guid.TryParse(formCodeForTask, out var formId) ? formId : null);

        var dto = Mapper.Map<GuestTaskRenderInfoOutputDto>(task);

        dto.CustomForm = Mapper.Map<CustomFormOutputDto>(customForm);

        return new EntityActionResultDto<GuestTaskRenderInfoOutputDto>
        {
            Message = Localize("TaskRenderInfoObtained"),

            Entity = dto
        };
    }

    public async System.Threading.Tasks.Task<EntityActionResultDto<TaskResponseResult>> RespondTask(RespondTaskInputDto request)
    {
        // The mapping profile renames TaskId and TaskToId to the flow-step ids the manager
        // expects.
        var newTaskResponse = Mapper.Map<TaskResponseRequest>(request);

        var result = await _taskManager.RespondTask(newTaskResponse);

        return new EntityActionResultDto<TaskResponseResult>
        {
            Message = Localize("TaskRespondedSuccessfully"),

            Entity = result
        };
    }

    public async System.Threading.Tasks.Task<EntityActionResultDto<TaskResponseResult>> RespondTaskAsGuest(RespondTaskAsGuestInputDto request)
    {
        var newTaskResponse = Mapper.Map<GuestTaskResponseRequest>(request);

        // This is set after mapping, so the tenant always comes from the session and not from the
        // input.
        newTaskResponse.TenantId = _session.TenantId;

        var result = await _taskManager.RespondTaskAsGuest(newTaskResponse);

        return new EntityActionResultDto<TaskResponseResult>
        {
            Message = Localize("TaskRespondedSuccessfully"),

            Entity = result
        };
    }
}
