using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using Fennorix.DataSource.Design;
using Microsoft.SharePoint.Client;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.Exceptions;
using Qframework.Common.SharePoint;

namespace Fennorix.BackEnd.BusinessActions.DataSource
{
    /// <summary>
    /// The design of a SharePoint list data source (on premises or online), through the SharePoint
    /// client: the site's lists, a list's name and fields, and a CAML query run on the list, its
    /// input parameters (@name) given their values.
    /// </summary>
    public class SharePointListDataSourceAction : BaseActionWithSession
    {
        public SharePointListDataSourceAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// The site's lists, their names by their ids.
        /// </summary>
        public Dictionary<string, string> GetSharePointLists(string siteUrl, bool useNetworkCredentials, string userName, string password, bool isOnline)
        {
            return Rows(SPListDataSource.ExecuteQuery(siteUrl, useNetworkCredentials, userName, password, Guid.Empty, "Metadata:Lists", isOnline))
                .ToDictionary(row => (string)row["Id"], row => (string)row["Name"]);
        }

        public string GetSharePointListName(string siteUrl, bool useNetworkCredentials, string userName, string password, Guid listId, bool isOnline)
        {
            string name;
            if (!GetSharePointLists(siteUrl, useNetworkCredentials, userName, password, isOnline).TryGetValue(listId.ToString(), out name))
                throw new ObjectNotFoundException("List " + listId);
            return name;
        }

        /// <summary>
        /// The list's fields by their internal names: each field's name, title and type.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetSharePointListFields(string siteUrl, bool useNetworkCredentials, string userName, string password, Guid listId, bool isOnline)
        {
            return Rows(SPListDataSource.ExecuteQuery(siteUrl, useNetworkCredentials, userName, password, listId, "Metadata:Fields", isOnline))
                .ToDictionary(row => (string)row["Name"], row => new Dictionary<string, string> { { "Name", (string)row["Name"] }, { "Title", (string)row["Title"] }, { "Type", (string)row["Type"] } });
        }

        /// <summary>
        /// The list's items the CAML query (a view, or its query's elements) selects, one row of their values each.
        /// </summary>
        public List<Dictionary<string, object>> TestCamlQuery(string siteUrl, bool useNetworkCredentials, string userName, string password, Guid listId, string query,
            IDictionary<string, string> inputParameters, bool isOnline)
        {
            foreach (var parameter in inputParameters ?? new Dictionary<string, string>())
                query = query.Replace("@" + parameter.Key.TrimStart('@'), SecurityElement.Escape(parameter.Value ?? string.Empty));
            using (ClientContext client = isOnline
                ? SharePointHelper.CreateOnlineClientContext(siteUrl, userName, password)
                : SharePointHelper.CreateClientContext(siteUrl, useNetworkCredentials, userName, password))
            {
                var items = client.Web.Lists.GetById(listId).GetItems(new CamlQuery { ViewXml = query.TrimStart().StartsWith("<View") ? query : "<View><Query>" + query + "</Query></View>" });
                client.Load(items);
                client.ExecuteQuery();
                return items.Select(item => new Dictionary<string, object>(item.FieldValues)).ToList();
            }
        }

        private static IEnumerable<DataRow> Rows(DataSet result)
        {
            return result.Tables[0].Rows.Cast<DataRow>();
        }
    }
}
