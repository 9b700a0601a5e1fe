namespace Fennorix.Task.Angular.Site.Domain.DataDomain;

public interface IDataDomainRepository
{
    /// <summary>
    /// Reads the data domain source data that DataDomainManager passes on unchanged.
    /// </summary>
    System.Threading.Tasks.Task<DataDomainSourceDataResponse> GetDataDomainSourceData(Guid domainId, Guid versionId, string filter);
}
