using System;
using System.Collections.Specialized;

namespace Qframework.Common.Services
{
    /// <summary>
    /// Looks items of a data domain's data source up: the description shown for an item's key.
    /// </summary>
    public interface IDataSourceService
    {
        string GetDataSourceItemDescription(Guid domainId, string value, NameValueCollection parameters);
    }
}
