using System.Collections.Generic;
using System.Data;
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
            return Fennorix.DataSource.Design.DBDataSource.ExecuteQuery(req.Provider, req.ConnectionString, req.Database, req.Query);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public object TestSqlQuery(DatabaseQueryRequest req)
        {
            bool isDescriptionRequired = req.DataSourceValidations != null && req.DataSourceValidations.IsDescriptionRequired;
            return new { Rows = DatabaseDataSourceAction.TestSqlQuery(req.Query, req.ConnectionString, req.Provider, req.Database, req.InputParameters, isDescriptionRequired) };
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

            public Dictionary<string, string> InputParameters { get; set; }

            public Fennorix.DataSource.Design.DataSourceValidations DataSourceValidations { get; set; }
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
