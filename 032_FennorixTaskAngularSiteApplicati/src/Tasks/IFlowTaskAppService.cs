using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.InputDtos;
using Fennorix.Task.Angular.Site.Domain.Tasks;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks;

/// <summary>
/// Represents the application service for managing flow tasks.
/// </summary>
public interface IFlowTaskAppService
{
    /// <summary>
    /// Retrieves the information required to render the specified task.
    /// </summary>
    /// <param name="taskToInputDto">The input parameters for retrieving flow task information.</param>
    /// <returns>The information required to render the specified task.</returns>
    Task<EntityActionResultDto<TaskRenderInfoOutputDto>> GetTaskRenderInfo(FlowTaskToInputDto taskToInputDto);
    /// <summary>
    /// Retrieves the information required to render a guest task.
    /// </summary>
    /// <param name="token">The guest token.</param>
    Task<EntityActionResultDto<GuestTaskRenderInfoOutputDto>> GetGuestTaskRenderInfo(string token);
    /// <summary>
    /// Responds to a flow task.
    /// </summary>
    /// <param name="response">The input parameters for responding to a flow task.</param>
    /// <returns>The response result of the flow task.</returns>
    Task<EntityActionResultDto<TaskResponseResult>> RespondTask(RespondTaskInputDto response);
    /// <summary>
    /// Responds to a flow task as a guest.
    /// </summary>
    /// <param name="response">The input parameters for responding to a flow task.</param>
    /// <returns>The response result of the flow task.</returns>
    Task<EntityActionResultDto<TaskResponseResult>> RespondTaskAsGuest(RespondTaskAsGuestInputDto response);
}
