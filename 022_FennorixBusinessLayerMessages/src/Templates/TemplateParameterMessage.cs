using System;
using System.Xml;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A template parameter. A connection parameter's Value is one XML element whose attributes
    /// hold the connection: provider, connectionString and database for a database; url,
    /// useNetworkCredentials, userName and password for a web service or SharePoint site, listId
    /// for a SharePoint list.
    /// </summary>
    [Serializable]
    public class TemplateParameterMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public TemplateParameterType ParameterType { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// All three come back null when Value is null or empty, and empty when the element lacks
        /// the attribute. Malformed XML makes LoadXml throw an XmlException.
        /// </summary>
        public string GetConnectionString(out string provider, out string database)
        {
            XmlElement connection = GetConnection();
            provider = connection?.GetAttribute("provider");
            database = connection?.GetAttribute("database");
            return connection?.GetAttribute("connectionString");
        }

        public string GetWebServiceUrl(out bool useNetworkCredentials, out string userName, out string password)
        {
            XmlElement connection = GetConnection();
            // Only the exact text "True" counts; "true" or "1" reads as false. With no connection,
            // this is false.
            useNetworkCredentials = connection != null && connection.GetAttribute("useNetworkCredentials") == bool.TrueString;
            userName = connection?.GetAttribute("userName");
            password = connection?.GetAttribute("password");
            return connection?.GetAttribute("url");
        }

        public string GetSharePointSiteUrl(out bool useNetworkCredentials, out string userName, out string password, out Guid listId)
        {
            string url = GetWebServiceUrl(out useNetworkCredentials, out userName, out password);
            // Value is parsed a second time here. listId is Guid.Empty when the attribute is
            // missing or is not a GUID.
            Guid.TryParse(GetConnection()?.GetAttribute("listId"), out listId);
            return url;
        }

        public string GetSharePointOnlineSiteUrl(out string userName, out string password, out Guid listId)
        {
            bool useNetworkCredentials;
            // The credentials flag is read and then discarded; only the user name, password, list
            // id and url come back.
            return GetSharePointSiteUrl(out useNetworkCredentials, out userName, out password, out listId);
        }

        private XmlElement GetConnection()
        {
            // An empty Value means no connection, so every getter returns nulls without parsing.
            if (string.IsNullOrEmpty(Value))
                return null;
            var document = new XmlDocument();
            document.LoadXml(Value);
            return document.DocumentElement;
        }
    }
}
