using Fennorix.Task.Angular.Site.ApplicationContracts.Flows.InputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Flows.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Flows
{
    /// <summary>
    /// Represents the application service for managing flows.
    /// </summary>
    public interface IFlowAppService
    {
        /// <summary>
        /// Retrieves the flow render information based on the template ID.
        /// </summary>
        /// <param name="templateId">The ID of the template.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the flow render information output DTO.</returns>
        Task<EntityActionResultDto<StartFlowRenderInfoOutputDto>> GetNewFlowRenderInfo(Guid templateId);
        /// <summary>
        /// Starts a flow using the specified input parameters.
        /// </summary>
        /// <param name="req">The input parameters for starting the flow.</param>
        /// <returns>The result of starting the flow.</returns>
        Task<EntityActionResultDto<StartFlowResultOutputDto>> StartFlow(StartFlowInputDto req);
        /// <summary>
        /// Starts a new flow as a guest.
        /// </summary>
        /// <param name="req">The input parameters for starting the flow.</param>
        /// <returns>The output result of starting the flow as a guest.</returns>
        Task<EntityActionResultDto<StartFlowResultOutputDto>> StartFlowAsGuest(StartFlowAsGuestInputDto req);
    }
}
