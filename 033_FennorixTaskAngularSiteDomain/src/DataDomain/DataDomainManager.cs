namespace Fennorix.Task.Angular.Site.Domain.DataDomain;

/// <summary>
/// Hands the source data query to the repository unchanged and adds no checks of its own.
/// </summary>
public class DataDomainManager(IDataDomainRepository dataDomainRepository) : FennorixTaskAngularSiteDomainServiceBase, IDataDomainManager
{
    public System.Threading.Tasks.Task<DataDomainSourceDataResponse> GetDataDomainSourceData(Guid domainId, Guid versionId, string filter)
        => dataDomainRepository.GetDataDomainSourceData(domainId, versionId, filter);
}
