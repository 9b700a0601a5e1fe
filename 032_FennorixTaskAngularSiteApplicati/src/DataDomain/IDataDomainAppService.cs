using Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain;

/// <summary>
/// Represents the application service interface for the data domain.
/// </summary>
public interface IDataDomainAppService
{
    /// <summary>
    /// Retrieves the data domain source data.
    /// </summary>
    /// <param name="domainId">The ID of the domain.</param>
    /// <param name="versionId">The ID of the domain version.</param>
    /// <param name="filter">The filter to apply when retrieving the data.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the data domain source data.</returns>
    Task<EntityActionResultDto<DataDomainSourceDataOutputDto>> GetDataDomainSourceData(Guid domainId, Guid versionId, string filter);
}
