using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The SharePoint list data source's design: lists, fields and CAML test queries, which the
    /// Backend API runs.
    /// </summary>
    public class SharePointListDataSourceActions : BPMActions
    {
        /// <summary>
        /// Lazy with only a factory builds the shared instance at most once, even when first calls
        /// to Instance race.
        /// </summary>
        private static readonly Lazy<SharePointListDataSourceActions> instance = new Lazy<SharePointListDataSourceActions>(() => new SharePointListDataSourceActions());

        public static SharePointListDataSourceActions Instance => instance.Value;

        public string GetSharePointListName(string siteUrl, bool useNetworkCredentials, string userName, string password, Guid listId, bool isOnline) => SessionManager.Connector.Post<string>("GetSharePointListName", new { siteUrl, useNetworkCredentials, userName, password, listId, isOnline });

        /// <summary>
        /// The connection test reports its outcome as string pairs, not as an exception.
        /// </summary>
        public Dictionary<string, string> TestSharePointListConnection(string siteUrl, bool useNetworkCredentials, string userName, string password, Guid listId) => SessionManager.Connector.Post<Dictionary<string, string>>("TestSharePointListConnection", new { siteUrl, useNetworkCredentials, userName, password, listId });

        /// <summary>
        /// Unlike the test above, this posts no useNetworkCredentials flag, so only the user name
        /// and password reach the back end.
        /// </summary>
        public Dictionary<string, string> TestSharePointOnlineListConnection(string siteUrl, string userName, string password, Guid listId) => SessionManager.Connector.Post<Dictionary<string, string>>("TestSharePointOnlineListConnection", new { siteUrl, userName, password, listId });

        public Dictionary<string, FieldItemModel> GetSharePointListFields(string siteUrl, bool useNetworkCredentials, string userName, string password, Guid listId, bool isOnline) => SessionManager.Connector.Post<Dictionary<string, FieldItemModel>>("GetSharePointListFields", new { siteUrl, useNetworkCredentials, userName, password, listId, isOnline });

        /// <summary>
        /// Credentials travel with every call, since no call here keeps anything from an earlier
        /// one.
        /// </summary>
        public QueryResultModel TestCamlQuery(string siteUrl, bool useNetworkCredentials, string userName, string password, Guid listId, string query, IDictionary<string, string> inputParameters, bool isOnline) => SessionManager.Connector.Post<QueryResultModel>("TestCamlQuery", new { siteUrl, useNetworkCredentials, userName, password, listId, query, inputParameters, isOnline });
    }
}
