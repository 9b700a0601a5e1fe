/*
 * Serves the start of a workflow: it loads what the client needs to render a new flow's start
 * form, and starts a flow for a signed-in user or for a guest. Each method maps the incoming
 * object to a domain request with the inherited AutoMapper instance, calls the flow manager, maps
 * the result back and wraps it with a localized message. The guest path also stamps the tenant
 * from the current session onto the request.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using Fennorix.Task.Angular.Site.ApplicationContracts.Flows;
using Fennorix.Task.Angular.Site.ApplicationContracts.Flows.InputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Flows.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;
using Fennorix.Task.Angular.Site.Domain.Flows;
using Fennorix.Task.Angular.Site.Domain.Forms;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Application.Flows
{
    public class FlowAppService : FennorixTaskAngularSiteAppServiceBase, IFlowAppService
    {
        private readonly IFlowManager _flowManager;
        private readonly ICustomFormManager _customFormManager;
        /// <summary>
        /// Read only by StartFlowAsGuest, to get the tenant identifier.
        /// </summary>
        private readonly IQSession _session;

        public FlowAppService(IFlowManager flowManager,
                                ICustomFormManager customFormManager,
                                IQSession session)
        {
            _flowManager = flowManager;
            _customFormManager = customFormManager;
            _session = session;
        }

        public async Task<EntityActionResultDto<StartFlowRenderInfoOutputDto>> GetNewFlowRenderInfo(Guid templateId)
        {
            var renderInfo = await _flowManager.GetNewFlowRenderInfo(templateId);
            // Must run after the first call, because the form identifier comes from the render
            // info just loaded.
            var customForm = await _customFormManager.GetCustomForm(renderInfo.CustomFormId);

            var result = Mapper.Map<StartFlowRenderInfoOutputDto>(renderInfo);
            // Assigned after the main mapping, so this mapped form replaces whatever the first map
            // left in CustomForm.
            result.CustomForm = Mapper.Map<CustomFormOutputDto>(customForm);
            
            return new EntityActionResultDto<StartFlowRenderInfoOutputDto>()
            {
                Message = Localize("StartFlowRenderInfoObtained"),
                Entity = result
            };
        }

        public async Task<EntityActionResultDto<StartFlowResultOutputDto>> 
            StartFlow(StartFlowInputDto flowInputDto)
        {
            var flowRequest =
                Mapper.Map<StartFlowRequest>(flowInputDto);

            var flowResult = await _flowManager.StartFlow(flowRequest);
            
            var result = Mapper.Map<StartFlowResultOutputDto>(flowResult);

            return new EntityActionResultDto<StartFlowResultOutputDto>()
            {
                Message = Localize("FlowStartedSuccessfully"),
                Entity = result
            };
        }

        public async Task<EntityActionResultDto<StartFlowResultOutputDto>> 
            StartFlowAsGuest(StartFlowAsGuestInputDto flowInputDto)
        {
            var flowRequest = Mapper.Map<StartFlowAsGuestRequest>(flowInputDto);
            // Set after mapping, so the session's tenant overrides any tenant value the mapping
            // produced.
            flowRequest.TenantId = _session.TenantId;

            // The captcha token is passed as a separate argument and is not carried in the mapped
            // request.
            var flowResult = await _flowManager.StartFlowAsGuest(flowRequest, flowInputDto.CaptchaToken);
            
            var result = Mapper.Map<StartFlowResultOutputDto>(flowResult);

            return new EntityActionResultDto<StartFlowResultOutputDto>()
            {
                Message = Localize("FlowStartedSuccessfully"),
                Entity = result
            };
        }
    }
}
