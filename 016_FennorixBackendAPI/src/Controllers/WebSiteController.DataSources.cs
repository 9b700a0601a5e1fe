using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.DataSource;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's database data sources: the providers, a connection's test and
    /// tables, and a query run on the designer's connection.
    /// </summary>
    public partial class WebSiteController
    {
        /// <summary>
        /// Every access builds a new action bound to this request's ActionId.
        /// </summary>
        protected DatabaseDataSourceAction DatabaseDataSourceAction { get { return new DatabaseDataSourceAction(ActionId); } }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public Dictionary<string, string> GetDatabaseProviders()
        {
            return DatabaseDataSourceAction.GetDatabaseProviders();
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public bool TestDatabaseConnection(DatabaseConnectionRequest req)
        {
            // The connection is tested from its separate parts rather than from a connection
            // string.
            return DatabaseDataSourceAction.TestDatabaseConnection(req.Provider, req.ServerName, req.IntegratedSecurity, req.UserName, req.Password, req.AdditionalParameters);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public List<string> GetDatabaseTables(DatabaseQueryRequest req)
        {
            return DatabaseDataSourceAction.GetDatabaseTables(req.Provider, req.ConnectionString, req.Database);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public DataSet ExecuteDatabaseQuery(DatabaseQueryRequest req)
        {
            // This calls DBDataSource directly, not through DatabaseDataSourceAction, and returns
            // its DataSet as is.
            return Fennorix.DataSource.Design.DBDataSource.ExecuteQuery(req.Provider, req.ConnectionString, req.Database, req.Query);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public object TestSqlQuery(DatabaseQueryRequest req)
        {
            // Without DataSourceValidations, no description is required.
            bool isDescriptionRequired = req.DataSourceValidations != null && req.DataSourceValidations.IsDescriptionRequired;
            // The rows are wrapped in an object under Rows, which is the shape the designer reads.
            return new { Rows = DatabaseDataSourceAction.TestSqlQuery(req.Query, req.ConnectionString, req.Provider, req.Database, req.InputParameters, isDescriptionRequired) };
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public object TestRestWebServiceQuery(RestWebServiceQueryRequest req)
        {
            // Null headers or mappings are passed on as null. Mappings with an empty column name
            // are dropped. A repeated header key or column name makes ToDictionary throw.
            // HttpMethod is passed by its enum name.
            return new
            {
                Rows = new RestWebServiceDataSourceAction(ActionId).TestRestWebServiceQuery(req.Url, req.UseNetworkCredentials, req.UserName, req.Password, req.Method, req.HttpMethod.ToString(),
                    req.Headers?.ToDictionary(h => h.Key, h => h.Value), req.InputObject, req.ColumnMappings?.Where(m => !string.IsNullOrEmpty(m.ColumnName)).ToDictionary(m => m.ColumnName, m => m.Property))
            };
        }

        /// <summary>
        /// A database connection of the designer and the query run on it.
        /// </summary>
        public class DatabaseQueryRequest
        {
            public string Provider { get; set; }

            public string ConnectionString { get; set; }

            public string Database { get; set; }

            public string Query { get; set; }

            /// <summary>
            /// InputParameters and DataSourceValidations are read only by TestSqlQuery.
            /// </summary>
            public Dictionary<string, string> InputParameters { get; set; }

            /// <summary>
            /// Only IsDescriptionRequired is read from this object.
            /// </summary>
            public Fennorix.DataSource.Design.DataSourceValidations DataSourceValidations { get; set; }
        }

        /// <summary>
        /// A REST service's method as the designer calls it, and the properties of its answer mapped to columns.
        /// </summary>
        public class RestWebServiceQueryRequest
        {
            public string Url { get; set; }

            public bool UseNetworkCredentials { get; set; }

            public string UserName { get; set; }

            public string Password { get; set; }

            public string Method { get; set; }

            public Qframework.Common.HttpMethod HttpMethod { get; set; }

            public List<Fennorix.DataSource.Configuration.HeaderModel> Headers { get; set; }

            public string InputObject { get; set; }

            /// <summary>
            /// Entries with a null or empty ColumnName are ignored.
            /// </summary>
            public List<ColumnMapping> ColumnMappings { get; set; }
        }

        public class ColumnMapping
        {
            public string ColumnName { get; set; }

            public string Property { get; set; }
        }

        public class DatabaseConnectionRequest
        {
            public string Provider { get; set; }

            public string ServerName { get; set; }

            public bool IntegratedSecurity { get; set; }

            public string UserName { get; set; }

            public string Password { get; set; }

            public Dictionary<string, string> AdditionalParameters { get; set; }
        }
    }
}
