using System.Data;

namespace Fennorix.Task.Angular.Site.Domain.DataDomain;

/// <summary>
/// A data domain's source data as the back end sends it: the first table holds key and text.
/// </summary>
public class DataDomainSourceDataResponse
{
    public DataSet Data { get; set; } = new();
}
