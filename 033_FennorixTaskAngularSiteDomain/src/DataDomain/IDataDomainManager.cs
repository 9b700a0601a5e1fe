namespace Fennorix.Task.Angular.Site.Domain.DataDomain;

public interface IDataDomainManager
{
    /// <summary>
    /// Source data of one domain version, with the caller's filter passed through.
    /// </summary>
    System.Threading.Tasks.Task<DataDomainSourceDataResponse> GetDataDomainSourceData(Guid domainId, Guid versionId, string filter);
}
