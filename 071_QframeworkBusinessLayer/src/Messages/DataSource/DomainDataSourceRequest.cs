using System;

namespace Qframework.BusinessLayer.Messages.DataSource
{
    /// <summary>
    /// The items of a data domain's data source whose key is FilterIdString, or whose text holds
    /// FiterDescriptionString; an empty filter keeps every item.
    /// </summary>
    [Serializable]
    public class DomainDataSourceRequest : DataSourceRequest
    {
        public string FilterDescriptionCriterion { get; set; }

        public string FilterIdString { get; set; }

        public string FiterDescriptionString { get; set; }
    }
}
