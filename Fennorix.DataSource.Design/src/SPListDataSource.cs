using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.SharePoint.Client;
using Qframework.Common.SharePoint;

namespace Fennorix.DataSource.Design
{
	/// <summary>
	/// Reads the metadata of a SharePoint list at design time. The queries are "Metadata:Lists"
	/// (Id, Name of the site's lists), "Metadata:ContentTypes" (Id, Name of the list's content
	/// types), "Metadata:Fields" and "Metadata:Fields:{content type id}" (Name, Title, Type and
	/// Editable of the list's or the content type's fields).
	/// </summary>
	public static class SPListDataSource
	{
		private const string ListsQuery = "Metadata:Lists";
		private const string ContentTypesQuery = "Metadata:ContentTypes";
		private const string FieldsQuery = "Metadata:Fields";

		public static DataSet ExecuteQuery(string siteUrl, bool useNetworkCredentials, string userName, string password, Guid listId, string query, bool isOnline)
		{
			// The context is disposed on return. The DataSet's rows do not depend on it.
			using (ClientContext client = isOnline
				? SharePointHelper.CreateOnlineClientContext(siteUrl, userName, password)
				: SharePointHelper.CreateClientContext(siteUrl, useNetworkCredentials, userName, password))
			{
				var result = new DataSet();
				var table = result.Tables.Add();
				// Queries are matched ordinally and case-sensitively. Any other query throws with
				// the query as the message.
				if (query == ListsQuery)
				{
					table.Columns.Add("Id", typeof(string));
					table.Columns.Add("Name", typeof(string));
					ListCollection lists = client.Web.Lists;
					client.Load(lists);
					// Load only queues the request. Nothing is fetched until ExecuteQuery.
					client.ExecuteQuery();
					foreach (List list in lists)
					{
						// The Name column holds the list's title.
						table.Rows.Add(list.Id.ToString(), list.Title);
					}
				}
				else if (query == ContentTypesQuery)
				{
					table.Columns.Add("Id", typeof(string));
					table.Columns.Add("Name", typeof(string));
					// An unknown listId fails at ExecuteQuery, not at GetById.
					ContentTypeCollection contentTypes = client.Web.Lists.GetById(listId).ContentTypes;
					client.Load(contentTypes);
					client.ExecuteQuery();
					foreach (ContentType contentType in contentTypes)
					{
						table.Rows.Add(contentType.Id.StringValue, contentType.Name);
					}
				}
				else if (query == FieldsQuery || query.StartsWith(FieldsQuery + ":", StringComparison.Ordinal))
				{
					table.Columns.Add("Name", typeof(string));
					table.Columns.Add("Title", typeof(string));
					table.Columns.Add("Type", typeof(string));
					table.Columns.Add("Editable", typeof(bool));
					List list = client.Web.Lists.GetById(listId);
					FieldCollection fields = query == FieldsQuery
						? list.Fields
						: list.ContentTypes.GetById(query.Substring(FieldsQuery.Length + 1)).Fields;
					client.Load(fields);
					client.ExecuteQuery();
					foreach (Field field in fields)
					{
						// A field counts as editable only when it is neither read-only nor hidden.
						table.Rows.Add(field.InternalName, field.Title, field.TypeAsString, !field.ReadOnlyField && !field.Hidden);
					}
				}
				else
				{
					throw new NotSupportedException(query);
				}
				return result;
			}
		}
	}
}
