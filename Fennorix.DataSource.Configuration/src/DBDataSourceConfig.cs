using System;

namespace Fennorix.DataSource.Configuration
{
    /// <summary>
    /// A database data source: the ADO.NET provider's invariant name, the connection string and
    /// the database the queries run in.
    /// </summary>
    [Serializable]
    public class DBDataSourceConfig : DataSourceConfigBase
    {
        public string ProviderInvariantName { get; set; }

        public string ConnectionString { get; set; }

        public string Database { get; set; }
    }
}
