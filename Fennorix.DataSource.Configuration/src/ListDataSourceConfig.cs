using System;
using System.Collections.Generic;

namespace Fennorix.DataSource.Configuration
{
    /// <summary>
    /// A data source that is a fixed list of items, each a key and the value shown for it.
    /// </summary>
    [Serializable]
    public class ListDataSourceConfig : DataSourceConfigBase
    {
        public List<ListDataSourceItem> Items { get; set; } = new List<ListDataSourceItem>();
    }
}
