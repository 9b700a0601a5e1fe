using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The REST web service data source's test calls, which the Backend API runs.
    /// </summary>
    public class RestWSDataSourceActions : BPMActions
    {
        /// <summary>
        /// One shared instance, built on first use of Instance; it takes no session manager, so it
        /// always uses the parameterless base constructor.
        /// </summary>
        private static readonly Lazy<RestWSDataSourceActions> instance = new Lazy<RestWSDataSourceActions>(() => new RestWSDataSourceActions());

        public static RestWSDataSourceActions Instance => instance.Value;

        /// <summary>
        /// The posted object's property names come from the parameter names, so renaming a
        /// parameter renames the field sent.
        /// </summary>
        public QueryResultModel TestRestWSQuery(string url, bool useNetworkCredentials, string userName, string password, IEnumerable<object> columnMappings, string inputObject, string method, HttpMethod httpMethod, List<Fennorix.DataSource.Configuration.HeaderModel> headers) => SessionManager.Connector.Post<QueryResultModel>("TestRestWebServiceQuery", new { url, useNetworkCredentials, userName, password, columnMappings, inputObject, method, httpMethod, headers });
    }
}
