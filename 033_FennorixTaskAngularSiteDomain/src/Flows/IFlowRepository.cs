namespace Fennorix.Task.Angular.Site.Domain.Flows;

public interface IFlowRepository
{
    System.Threading.Tasks.Task<StartFlowRenderInfo> GetNewFlowRenderInfo(Guid templateId);

    System.Threading.Tasks.Task<StartFlowResult> StartFlow(StartFlowRequest request);

    /// <summary>
    /// Takes no captcha token, unlike the manager's guest start that feeds it.
    /// </summary>
    System.Threading.Tasks.Task<StartFlowResult> StartFlowAsGuest(StartFlowAsGuestRequest request);
}
