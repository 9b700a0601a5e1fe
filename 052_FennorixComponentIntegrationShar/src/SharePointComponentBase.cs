/*
 * Describes one SharePoint list as an integration component. It holds the site URL, credentials
 * and list id, finds the list name and content types lazily through `ExecuteQuery`, and supplies
 * naming and wrapper code for the generated source. `ExecuteQuery` and `InitializationCode` throw
 * `NotSupportedException` here, so `Classes`, `ListName` and `CodeFriendlyComponentName` only work
 * in a derived class that overrides `ExecuteQuery`. `EndingCode` returns the closing brace for the
 * block that the derived `InitializationCode` opens.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.ComponentIntegration.Interfaces;
using Fennorix.ComponentIntegration.SharePointIntegration.Properties;
using Fennorix.DataSource.Design;
using Qframework.Common;
using System;
using System.Collections.Generic;
using System.Data;

namespace Fennorix.ComponentIntegration.SharePointIntegration
{
    public class SharePointComponentBase : IIntegrationComponent
    {
        protected string _userName;
        protected string _password;
        protected List<IIntegrationClass> _classes;
        protected TemplateParameterMessage _spConnectionParameter;
        protected string _listName;

        public SharePointComponentBase()
        {

        }

        public SharePointComponentBase(string siteUrl, string userName, string password, Guid listId)
        {
            SiteUrl = siteUrl;
            _userName = userName;
            _password = password;
            ListId = listId;
        }

        public string SiteUrl { get; set; }

        public Guid ListId { get; set; }

        public string ComponentName
        {
            get { return SiteUrl + "/" + ListName; }
        }

        public string CodeFriendlyComponentName
        {
            // Dots become spaces and then spaces become underscores, so "Team.Tasks list" becomes
            // "Team_Tasks_list". This reads `ListName`, which may query metadata, and a null
            // `ListName` makes `Replace` throw `NullReferenceException`.
            get { return ListName.Replace(".", " ").Replace(" ", "_"); }
        }

        public string LocationString { get { return SiteUrl; } }

        public string InstanceString { get { return null; } }

        public List<IIntegrationClass> Classes
        {
            get
            {
                // The list is built once and cached. Its first entry has an empty content type id,
                // which the calls treat as "no content type". After it comes one class per content
                // type row, sorted by name.
                if (_classes == null)
                {
                    _classes = new List<IIntegrationClass>();
                    _classes.Add(new SharePointIntegrationClass(this, string.Empty, $"[{Resources.NoContentType}]"));

                    DataSet ds = ExecuteQuery("Metadata:ContentTypes");
                    foreach (DataRow row in ds.Tables[0].Select(null, "Name ASC"))
                    {
                        string contentTypeId = Convert.ToString(row["Id"]);
                        string contentTypeName = Convert.ToString(row["Name"]);
                        _classes.Add(new SharePointIntegrationClass(this, contentTypeId, contentTypeName));
                    }
                }
                return _classes;
            }
        }

        private string ListName
        {
            get
            {
                // The cache test uses `IsNullOrEmpty`, so a list id with no match leaves
                // `_listName` null and queries the metadata again on every access.
                if (string.IsNullOrEmpty(_listName))
                {
                    // The filter compares the `Id` column with the Guid's default hyphenated
                    // string form. Only the first matching row is used.
                    DataRow[] rows = ExecuteQuery("Metadata:Lists").Tables[0].Select("Id = '" + ListId.ToString() + "'");
                    if (rows.Length > 0)
                        _listName = Convert.ToString(rows[0]["Name"]);
                }
                return _listName;
            }
        }

        /// <summary>
        /// When set, the `ExecuteQuery` override in `SharePointOnlineComponent` passes its
        /// arguments here instead of calling the data source directly.
        /// </summary>
        public Func<string[], DataSet> ExecuteQueryFunc { get; set; }

        public List<string> UsingCode()
        {
            // These namespaces cover the `Stream`, `File`, `Path`, `MemoryStream` and client
            // object types that the generated call code uses.
            return new List<string> { "using System.IO;", "using Microsoft.SharePoint.Client;", "using Qframework.Common.SharePoint;" };
        }

        public virtual string InitializationCode()
        {
            throw new NotSupportedException();
        }

        public string EndingCode()
        {
            // Closes the using block opened by the derived `InitializationCode`, which leaves that
            // brace open.
            return "}";
        }

        public virtual DataSet ExecuteQuery(string query)
        {
            throw new NotSupportedException();
        }
    }
}
