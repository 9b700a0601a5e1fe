using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.DataSource.Design;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The database data source's design: providers, connection strings, tables and test queries,
    /// which the Backend API runs.
    /// </summary>
    public class DBDataSourceActions : BPMActions
    {
        public const string ConnectionStringPropertyName = "ConnectionString";
        public const string AddDropdownListParameterActionId = "AddDropdownListParameter";
        public const string DeleteParameterActionId = "DeleteParameter";

        /// <summary>
        /// Lazy builds the one instance on the first read of Instance.
        /// </summary>
        private static readonly Lazy<DBDataSourceActions> instance = new Lazy<DBDataSourceActions>(() => new DBDataSourceActions());

        public static DBDataSourceActions Instance => instance.Value;

        public Dictionary<string, string> GetDatabaseProviders() => SessionManager.Connector.Get<Dictionary<string, string>>("GetDatabaseProviders");

        public List<string> GetDatabaseTables(string provider, string connectionString, string database) => SessionManager.Connector.Post<List<string>>("GetDatabaseTables", new { provider, connectionString, database });

        /// <summary>
        /// The query runs on the back end, which returns the rows as a DataSet.
        /// </summary>
        public DataSet ExecuteQuery(string provider, string connectionString, string database, string query) => SessionManager.Connector.Post<DataSet>("ExecuteDatabaseQuery", new { provider, connectionString, database, query });

        public QueryResultModel TestSqlQuery(string query, string connectionString, string provider, string database, IDictionary<string, string> inputParameters, DataSourceValidations dataSourceValidations) => SessionManager.Connector.Post<QueryResultModel>("TestSqlQuery", new { query, connectionString, provider, database, inputParameters, dataSourceValidations });

        public bool TestDatabaseConnection(string provider, string serverName, bool integratedSecurity, string userName, string password, Dictionary<string, string> additionalParameters) => SessionManager.Connector.Post<bool>("TestDatabaseConnection", new { provider, serverName, integratedSecurity, userName, password, additionalParameters });

        /// <summary>
        /// The connection string's keys but the server, database and credentials.
        /// </summary>
        public Dictionary<string, string> GetAdvancedConnectionStringProperties(string provider, string connectionString)
        {
            var properties = new Dictionary<string, string>();
            // A null string is read as empty and gives no keys. A string the builder cannot parse
            // throws ArgumentException.
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            foreach (string key in builder.Keys)
            {
                // The split between basic and advanced keys is the same for every provider.
                if (!IsBasicKey(key))
                {
                    properties[key] = builder[key].ToString();
                }
            }
            return properties;
        }

        /// <summary>
        /// Reads the server, database and credentials of a connection string; false when it is empty.
        /// </summary>
        public bool ReadConnectionStringProperties(string provider, string connectionString, ref string database, ref string serverName, ref bool integratedSecurity, ref string userName, ref string password)
        {
            // When the string is null or empty, the ref values stay as the caller passed them.
            if (string.IsNullOrEmpty(connectionString))
            {
                return false;
            }
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            foreach (string key in builder.Keys)
            {
                string value = builder[key].ToString();
                // Spaces are removed and the key is lower-cased, so "Data Source", "DataSource"
                // and "data source" all match. A field with no key in the string keeps the
                // caller's value. When two keys map to one field, the later key in Keys order
                // wins.
                switch (key.Replace(" ", string.Empty).ToLowerInvariant())
                {
                    case "server": case "host": case "datasource": serverName = value; break;
                    case "database": case "initialcatalog": database = value; break;
                    case "userid": case "uid": case "username": userName = value; break;
                    case "password": case "pwd": password = value; break;
                    // Only "true" or "sspi", in any case, count as integrated. "yes" or "1" give
                    // false.
                    case "integratedsecurity": case "trustedconnection": integratedSecurity = value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("sspi", StringComparison.OrdinalIgnoreCase); break;
                }
            }
            return true;
        }

        private static bool IsBasicKey(string key)
        {
            // This list must match the switch in ReadConnectionStringProperties. A key read there
            // but missing here would also show among the advanced properties.
            switch (key.Replace(" ", string.Empty).ToLowerInvariant())
            {
                case "server": case "host": case "datasource": case "database": case "initialcatalog": case "userid": case "uid": case "username": case "password": case "pwd": case "integratedsecurity": case "trustedconnection":
                    return true;
                default:
                    return false;
            }
        }
    }
}
