using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Additional database connection parameters.
    /// </summary>
    public class DBConnectionProperties
    {
        private string connectionString;
        private string serverName;
        private string dataBase;
        /// <summary>
        /// The Query property carries AllowHtml, so model binding skips request validation for it.
        /// Without that, a posted query containing characters such as '&lt;' would be rejected
        /// before reaching the action.
        /// </summary>
        private string query;
        private string providerInvariantName;
        /// <summary>
        /// Defaults to false until set, which means an explicit user name and password are
        /// expected.
        /// </summary>
        private bool integratedSecurity;
        private string userName;
        private string userPassword;
        /// <summary>
        /// Holds Guid.Empty when no identifier has been assigned.
        /// </summary>
        private Guid dbConnectionParameterId;
        /// <summary>
        /// Stays null until assigned, so readers must check for null before enumerating it.
        /// </summary>
        private Dictionary<string, string> additionalParameters;

        /// <summary>
        /// Connection string.
        /// </summary>
        public string ConnectionString { get => connectionString; set => connectionString = value; }

        /// <summary>
        /// Server name.
        /// </summary>
        public string ServerName { get => serverName; set => serverName = value; }

        /// <summary>
        /// Database name.
        /// </summary>
        public string DataBase { get => dataBase; set => dataBase = value; }

        /// <summary>
        /// Query.
        /// </summary>
        [AllowHtml]
        public string Query { get => query; set => query = value; }

        /// <summary>
        /// Provider invariant name.
        /// </summary>
        public string ProviderInvariantName { get => providerInvariantName; set => providerInvariantName = value; }

        /// <summary>
        /// Integrated security. true if windows account is used to connection.
        /// </summary>
        public bool IntegratedSecurity { get => integratedSecurity; set => integratedSecurity = value; }

        /// <summary>
        /// User name.
        /// </summary>
        public string UserName { get => userName; set => userName = value; }

        /// <summary>
        /// User password.
        /// </summary>
        public string UserPassword { get => userPassword; set => userPassword = value; }

        /// <summary>
        /// Database connection parameter id.
        /// </summary>
        public Guid DBConnectionParameterId { get => dbConnectionParameterId; set => dbConnectionParameterId = value; }

        /// <summary>
        /// Rest of key-value pairs parameters.
        /// </summary>
        public Dictionary<string, string> AdditionalParameters { get => additionalParameters; set => additionalParameters = value; }
    }
}
