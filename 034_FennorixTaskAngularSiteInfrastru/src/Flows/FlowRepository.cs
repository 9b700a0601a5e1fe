/*
 * Loads the form data for starting a new flow, and starts flows for signed-in users or guests.
 * Render info is deserialized, then handed to a date-time conversion service that adjusts its
 * dates to UTC in place. Start requests have DataIdsWithValues normalized before sending. Both
 * start methods share StartFlowException and the same error message key.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Fennorix.Task.Angular.Site.Domain.Flows;
using Fennorix.Task.Angular.Site.Domain.Localization;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Extensions;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Flows;

public class FlowRepository : FennorixBackendRepositoryBase, IFlowRepository
{
	private readonly IDateTimeConversionService _dateTimeConversionService;
	public FlowRepository(
		IConfiguration configuration,
		IQSession session,
		ILocalizationService localizationService,
		IHttpContextAccessor httpContextAccessor,
		ITimeZoneService timeZoneService)
		: base(configuration, session, localizationService, httpContextAccessor, timeZoneService)
	{
		// Built here from the injected time zone service, so each repository instance has its own
		// converter.
		_dateTimeConversionService = new DateTimeConversionService(timeZoneService);
	}

	public async System.Threading.Tasks.Task<StartFlowRenderInfo> GetNewFlowRenderInfo(System.Guid templateId)
	{
		// _isGuest selects the guest endpoint. The UTC adjustment runs after deserialization, so
		// callers get the adjusted model.
		System.Func<System.Threading.Tasks.Task<HttpResponseMessage>> httpResponseMessageAction = _isGuest ? () => _client.GetNewGuestFlowRenderInfo(templateId) : () => _client.GetNewFlowRenderInfo(templateId);
		HttpResponseMessage response = await this.HandleRequest<FlowRenderInfoException>(httpResponseMessageAction, "UnexpectedErrorLoadingNewFlowForm");
		var model = await this.DeserializeResponse<StartFlowRenderInfo>(response);
		_dateTimeConversionService.AdjustStartFlowRenderInfoToUtc(model);
		return model;
	}

	public async System.Threading.Tasks.Task<StartFlowResult> StartFlow(StartFlowRequest request)
	{
		// Replaces the list on the caller's request object before it is sent, so the caller sees
		// the normalized values afterwards.
		request.DataIdsWithValues = NormalizeDataIdsWithValues(request.DataIdsWithValues);

		var response = await this.HandleRequest<StartFlowException>(
			() => _client.StartFlow(request),
			"UnexpectedErrorStartingFlow");

		return await this.DeserializeResponse<StartFlowResult>(response);
	}

	/// <summary>
	/// Guest starts use a separate method and request type instead of branching on _isGuest.
	/// </summary>
	public async System.Threading.Tasks.Task<StartFlowResult> StartFlowAsGuest(StartFlowAsGuestRequest request)
	{
		request.DataIdsWithValues = NormalizeDataIdsWithValues(request.DataIdsWithValues);

		var response = await this.HandleRequest<StartFlowException>(
			() => _client.StartFlowAsGuest(request),
			"UnexpectedErrorStartingFlow");

		return await this.DeserializeResponse<StartFlowResult>(response);
	}
}
