namespace Fennorix.Task.Angular.Site.Domain.Flows;

/// <summary>
/// New flows through the flow repository. The guest's captcha token is not verified here: the
/// captcha provider is an outside service that is not part of this site.
/// </summary>
public class FlowManager(IFlowRepository flowRepository) : FennorixTaskAngularSiteDomainServiceBase, IFlowManager
{
    public System.Threading.Tasks.Task<StartFlowRenderInfo> GetNewFlowRenderInfo(Guid templateId)
        => flowRepository.GetNewFlowRenderInfo(templateId);

    public System.Threading.Tasks.Task<StartFlowResult> StartFlow(StartFlowRequest request)
        => flowRepository.StartFlow(request);

    public System.Threading.Tasks.Task<StartFlowResult> StartFlowAsGuest(StartFlowAsGuestRequest request, string captchaToken)
        => flowRepository.StartFlowAsGuest(request);
}
