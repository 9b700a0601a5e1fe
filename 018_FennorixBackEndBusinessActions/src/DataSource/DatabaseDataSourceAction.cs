using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.DataSource
{
    /// <summary>
    /// The design of a database data source: the ADO.NET providers the installation registers, a
    /// connection's test and tables, and a query run with its input parameters for the designer to see.
    /// </summary>
    public class DatabaseDataSourceAction : BaseActionWithSession
    {
        public DatabaseDataSourceAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// The registered providers' names and invariant names.
        /// </summary>
        public Dictionary<string, string> GetDatabaseProviders()
        {
            // Name and InvariantName are columns of the table GetFactoryClasses returns. Two
            // providers of the same name make ToDictionary throw.
            return DbProviderFactories.GetFactoryClasses().Rows.Cast<DataRow>()
                .ToDictionary(row => (string)row["Name"], row => (string)row["InvariantName"]);
        }

        public bool TestDatabaseConnection(string provider, string serverName, bool integratedSecurity, string userName, string password, Dictionary<string, string> additionalParameters)
        {
            // A generic builder: keywords are written as given, with no check against the
            // provider.
            var builder = new DbConnectionStringBuilder { { "Server", serverName } };
            if (integratedSecurity)
            {
                builder["Integrated Security"] = true;
            }
            else
            {
                builder["User Id"] = userName;
                builder["Password"] = password;
            }
            // The extra parameters are applied last, so they override the server and credentials;
            // an extra "Server" replaces serverName.
            foreach (var parameter in additionalParameters ?? new Dictionary<string, string>())
            {
                builder[parameter.Key] = parameter.Value;
            }
            try
            {
                // Only a DbException reports false. An unknown provider or a bad keyword throws to
                // the caller.
                using (DbConnection connection = Open(provider, builder.ConnectionString, null))
                {
                    return true;
                }
            }
            catch (DbException)
            {
                return false;
            }
        }

        public List<string> GetDatabaseTables(string provider, string connectionString, string database)
        {
            using (DbConnection connection = Open(provider, connectionString, database))
            {
                DataTable tables = connection.GetSchema("Tables");
                // The column is matched ignoring case. A schema without TABLE_NAME makes First
                // throw.
                DataColumn name = tables.Columns.Cast<DataColumn>().First(c => c.ColumnName.Equals("TABLE_NAME", StringComparison.OrdinalIgnoreCase));
                return tables.Rows.Cast<DataRow>().Select(row => row[name].ToString()).OrderBy(n => n).ToList();
            }
        }

        /// <summary>
        /// The rows of the query's first result, each a dictionary of column and value; the query's
        /// input parameters are bound by name. A source whose control shows descriptions must give a
        /// key and a description column.
        /// </summary>
        public List<Dictionary<string, object>> TestSqlQuery(string query, string connectionString, string provider, string database, IDictionary<string, string> inputParameters, bool isDescriptionRequired)
        {
            // The provider's factory creates parameters of the provider's own type.
            DbProviderFactory factory = DbProviderFactories.GetFactory(provider);
            using (DbConnection connection = Open(provider, connectionString, database))
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = query;
                foreach (var input in inputParameters ?? new Dictionary<string, string>())
                {
                    DbParameter parameter = factory.CreateParameter();
                    // The key is used unchanged as the parameter name, and null values go as
                    // DBNull.
                    parameter.ParameterName = input.Key;
                    parameter.Value = (object)input.Value ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
                var result = new DataTable();
                using (DbDataReader reader = command.ExecuteReader())
                {
                    // Only the first result set is kept.
                    result.Load(reader);
                }
                // This is checked after the query has run. A single-column result is refused when
                // descriptions are needed.
                if (isDescriptionRequired && result.Columns.Count < 2)
                {
                    throw new FunctionalException("The query must give a key and a description column.");
                }
                // DBNull values become null in the rows.
                return result.Rows.Cast<DataRow>()
                    .Select(row => result.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row.IsNull(c) ? null : row[c]))
                    .ToList();
            }
        }

        private static DbConnection Open(string provider, string connectionString, string database)
        {
            DbConnection connection = DbProviderFactories.GetFactory(provider).CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            // The database is switched only when it is named and differs from the connection's
            // current one. The caller disposes the connection.
            if (!string.IsNullOrEmpty(database) && connection.Database != database)
            {
                connection.ChangeDatabase(database);
            }
            return connection;
        }
    }
}
