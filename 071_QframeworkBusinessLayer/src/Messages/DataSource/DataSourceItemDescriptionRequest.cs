using System;
using System.Collections.Generic;

namespace Qframework.BusinessLayer.Messages.DataSource
{
    /// <summary>
    /// The description the data source of a domain gives one of its values, with the parameters of
    /// the source.
    /// </summary>
    [Serializable]
    public class DataSourceItemDescriptionRequest : Qframework.BackEnd.Messages.BaseRequestWithSession
    {
        public Guid DomainId { get; set; }

        public string Value { get; set; }

        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();
    }
}
