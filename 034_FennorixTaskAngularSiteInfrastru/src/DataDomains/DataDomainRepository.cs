/*
 * Fetches data source values for one version of a data domain, narrowed by a text filter. It
 * follows the shared repository pattern: choose the guest or regular client call by _isGuest, run
 * it through HandleRequest with DataSourceException and an error message key, then deserialize the
 * JSON body into DataDomainSourceDataResponse.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Fennorix.Task.Angular.Site.Domain.DataDomain;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Fennorix.Task.Angular.Site.Domain.Localization;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor.DataDomains;

public class DataDomainRepository : FennorixBackendRepositoryBase, IDataDomainRepository
{
	public DataDomainRepository(
		IConfiguration configuration,
		IQSession session,
		ILocalizationService localizationService,
		IHttpContextAccessor httpContextAccessor,
		ITimeZoneService timeZoneService)
		: base(configuration, session, localizationService, httpContextAccessor, timeZoneService)
	{
	}

	public async System.Threading.Tasks.Task<DataDomainSourceDataResponse> GetDataDomainSourceData(Guid domainId, Guid versionId, string filter)
	{
		// domainId, versionId and filter are passed unchanged to either endpoint. The filter is
		// not checked or trimmed here.
		System.Func<System.Threading.Tasks.Task<HttpResponseMessage>> httpResponseMessageAction = _isGuest ? () => _client.GetDomainDataSourceDataAsGuest(domainId, versionId, filter) : () => _client.GetDomainDataSourceData(domainId, versionId, filter);
		HttpResponseMessage response = await this.HandleRequest<DataSourceException>(httpResponseMessageAction, "UnexpectedErrorGettingData");
		var responseFromJson = await this.DeserializeResponse<DataDomainSourceDataResponse>(response);
		return responseFromJson;
	}
}
