using System;
using System.Collections.Generic;

namespace Qframework.BusinessLayer.Messages.DataSource
{
    /// <summary>
    /// The items of a data domain's data source, with the values of the data it depends on.
    /// </summary>
    [Serializable]
    public class DataSourceRequest : Qframework.BackEnd.Messages.BaseRequestWithSession
    {
        public Guid DomainId { get; set; }

        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();
    }
}
