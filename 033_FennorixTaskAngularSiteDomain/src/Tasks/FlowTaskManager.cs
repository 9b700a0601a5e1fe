namespace Fennorix.Task.Angular.Site.Domain.Tasks;

/// <summary>
/// Task render info and responses through the task repository.
/// </summary>
public class FlowTaskManager(IFlowTaskRepository flowTaskRepository) : FennorixTaskAngularSiteDomainServiceBase, IFlowTaskManager
{
    /// <summary>
    /// The form id comes back as a nullable string, not a Guid.
    /// </summary>
    public System.Threading.Tasks.Task<string?> GetCustomFormIdFromTask(Guid flowId, Guid taskId)
        => flowTaskRepository.GetCustomFormIdFromTask(flowId, taskId);

    public System.Threading.Tasks.Task<TaskRenderInfo?> GetTaskRenderInfo(Guid flowId, Guid taskId, Guid taskToId)
        => flowTaskRepository.GetTaskRenderInfo(flowId, taskId, taskToId);

    /// <summary>
    /// A guest's task is found by token alone, with no flow or task ids.
    /// </summary>
    public System.Threading.Tasks.Task<GuestTaskRenderInfo?> GetGuestTaskRenderInfo(string token)
        => flowTaskRepository.GetGuestTaskRenderInfo(token);

    public System.Threading.Tasks.Task<TaskResponseResult?> RespondTask(TaskResponseRequest response)
        => flowTaskRepository.RespondTask(response);

    /// <summary>
    /// Guest answers go through their own repository call, separate from RespondTask.
    /// </summary>
    public System.Threading.Tasks.Task<TaskResponseResult?> RespondTaskAsGuest(GuestTaskResponseRequest response)
        => flowTaskRepository.RespondTaskAsGuest(response);
}
