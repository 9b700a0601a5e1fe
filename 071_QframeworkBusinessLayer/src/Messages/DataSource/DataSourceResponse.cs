using System;
using System.Data;

namespace Qframework.BusinessLayer.Messages.DataSource
{
    /// <summary>
    /// A data source's items: the first table holds key and text.
    /// </summary>
    [Serializable]
    public class DataSourceResponse
    {
        public DataSet Data { get; set; } = new DataSet();
    }
}
