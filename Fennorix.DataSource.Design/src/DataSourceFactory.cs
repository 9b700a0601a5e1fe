using Qframework.Common;

namespace Fennorix.DataSource.Design
{
    /// <summary>
    /// The data sources a data domain can take its values from.
    /// </summary>
    public static partial class DataSourceFactory
    {
        /// <summary>
        /// The name a user reads for a kind of data source: its common resource text, else its name.
        /// </summary>
        public static string GetDataSourceFriendlyName(DataSourceType dataSourceType)
        {
            var name = dataSourceType.ToString();
            return Qframework.Common.Properties.Resources.ResourceManager.GetString(name) ?? name;
        }
    }
}
