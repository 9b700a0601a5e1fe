using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// The SQL query builder's tables of a database connection.
    /// </summary>
    public class SqlQueryBuilderModel
    {
        public List<string> Tables { get; set; }

        public DatabaseConnectionPropertiesModel DBConfig { get; set; }
    }
}
