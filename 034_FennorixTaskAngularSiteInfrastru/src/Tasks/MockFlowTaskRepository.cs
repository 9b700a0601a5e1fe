using Fennorix.Task.Angular.Site.Domain.Tasks;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Tasks;

using System.Threading.Tasks;

public class MockFlowTaskRepository : IFlowTaskRepository
{
    public MockFlowTaskRepository()
    {
    }

    public Task<string?> GetCustomFormIdFromTask(Guid flowId, Guid taskId)
    {
        throw new NotImplementedException();
    }

    public Task<GuestTaskRenderInfo?> GetGuestTaskRenderInfo(string token)
    {
        throw new NotImplementedException();
    }

    public Task<TaskRenderInfo?> GetTaskRenderInfo(Guid flowId, Guid taskId, Guid taskToId)
    {
        // Copies flowId and taskId into the result and ignores taskToId.
        return Task.FromResult<TaskRenderInfo?>(new TaskRenderInfo()
        {
            FlowStepId = taskId,
            FlowId = flowId
        });
    }

    public Task<TaskResponseResult?> RespondTask(TaskResponseRequest response)
    {
        // This version is reached only through the concrete type; calls made through
        // IFlowTaskRepository use the explicit implementation below.
        throw new NotImplementedException();
    }

    public Task<TaskResponseResult?> RespondTaskAsGuest(GuestTaskResponseRequest response)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Because the module registers this class by its interfaces, consumers get this version, which
    /// copies the request's flow and step ids into the result.
    /// </summary>
    Task<TaskResponseResult?> IFlowTaskRepository.RespondTask(TaskResponseRequest response)
    {
        return Task.FromResult<TaskResponseResult?>(new TaskResponseResult()
        {
            ConfirmationMessageToUser = "",
            FlowId = response.FlowId,
            FlowStepId = response.FlowStepId,
            FlowStepToId = response.FlowStepToId
        });
    }
}
