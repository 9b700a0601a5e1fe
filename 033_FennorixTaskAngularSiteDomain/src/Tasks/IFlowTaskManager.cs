namespace Fennorix.Task.Angular.Site.Domain.Tasks;

public interface IFlowTaskManager
{
    System.Threading.Tasks.Task<string?> GetCustomFormIdFromTask(Guid flowId, Guid taskId);

    /// <summary>
    /// Null results come from the repository as they are.
    /// </summary>
    System.Threading.Tasks.Task<TaskRenderInfo?> GetTaskRenderInfo(Guid flowId, Guid taskId, Guid taskToId);

    /// <summary>
    /// Guest access needs only the token.
    /// </summary>
    System.Threading.Tasks.Task<GuestTaskRenderInfo?> GetGuestTaskRenderInfo(string token);

    System.Threading.Tasks.Task<TaskResponseResult?> RespondTask(TaskResponseRequest response);

    System.Threading.Tasks.Task<TaskResponseResult?> RespondTaskAsGuest(GuestTaskResponseRequest response);
}
