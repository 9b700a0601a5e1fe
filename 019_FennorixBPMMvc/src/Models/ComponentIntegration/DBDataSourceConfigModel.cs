using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// Database source settings: the connection string, the database and the provider invariant
    /// name.
    /// </summary>
    [Serializable]
    public class DBDataSourceConfigModel : DataSourceConfigBaseModel
    {
        public string ConnectionString { get; set; }

        public string DataBase { get; set; }

        public string ProviderInvariantName { get; set; }
    }
}
