using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The SOAP web service data source's design: its methods, their columns and test calls, which
    /// the Backend API runs.
    /// </summary>
    public class WSDataSourceActions : BPMActions
    {
        /// <summary>
        /// One shared instance, built on first use of Instance through the parameterless base
        /// constructor.
        /// </summary>
        private static readonly Lazy<WSDataSourceActions> instance = new Lazy<WSDataSourceActions>(() => new WSDataSourceActions());

        public static WSDataSourceActions Instance => instance.Value;

        public QueryResultModel LoadMethods(string url, bool useNetworkCredentials, string userName, string password) => SessionManager.Connector.Post<QueryResultModel>("LoadWebServiceMethods", new { url, useNetworkCredentials, userName, password });

        /// <summary>
        /// Yields only the column names the back end finds for the method.
        /// </summary>
        public List<string> ColumnMapping(string url, bool useNetworkCredentials, string userName, string password, string method) => SessionManager.Connector.Post<List<string>>("WebServiceColumnMapping", new { url, useNetworkCredentials, userName, password, method });

        /// <summary>
        /// Url, credentials and method are posted again with each test, since this class keeps no
        /// state between calls.
        /// </summary>
        public QueryResultModel TestWSQuery(string url, bool useNetworkCredentials, string userName, string password, IEnumerable<object> columnMappings, object[] parametersValues, string method) => SessionManager.Connector.Post<QueryResultModel>("TestWebServiceQuery", new { url, useNetworkCredentials, userName, password, columnMappings, parametersValues, method });

        public string SetWebServiceUrl(string url, bool useNetworkCredentials, string userName, string password) => SessionManager.Connector.Post<string>("SetWebServiceUrl", new { url, useNetworkCredentials, userName, password });
    }
}
