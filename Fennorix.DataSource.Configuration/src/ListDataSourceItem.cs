using System;

namespace Fennorix.DataSource.Configuration
{
    /// <summary>
    /// An item of a list data source.
    /// </summary>
    [Serializable]
    public class ListDataSourceItem
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
