using System;
using System.Collections.Generic;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.DataSource;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.BuiltInContent;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's built-in integrations and connection parameter types (018's
    /// BuiltInIntegrationAction: content this installation does not store, so the lists are empty),
    /// and its SharePoint list data sources (018's SharePointListDataSourceAction over the SharePoint client).
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<BuiltInIntegration> GetBuiltInIntegrations(Guid groupId)
        {
            return new BuiltInIntegrationAction(ActionId).GetBuiltInIntegrations(groupId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public BuiltInIntegrationVersion GetDefaultBuiltInIntegrationVersion(Guid integrationId)
        {
            return new BuiltInIntegrationAction(ActionId).GetDefaultBuiltInIntegrationVersion(integrationId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<ConnectionParameterType> GetConnectionParameterTypes(Guid groupId)
        {
            return new BuiltInIntegrationAction(ActionId).GetConnectionParameterTypes(groupId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public ConnectionParameterType GetConnectionParameterType(Guid connectionParameterTypeId)
        {
            return new BuiltInIntegrationAction(ActionId).GetConnectionParameterType(connectionParameterTypeId);
        }

        /// <summary>
        /// The form of a connection parameter type: the type's, which must be stored.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public ConnectionParameterType GetConnectionParameterForm(Guid parameterTypeId)
        {
            return new BuiltInIntegrationAction(ActionId).GetConnectionParameterType(parameterTypeId);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public string GetSharePointListName(SharePointListRequest req)
        {
            return new SharePointListDataSourceAction(ActionId).GetSharePointListName(req.SiteUrl, req.UseNetworkCredentials, req.UserName, req.Password, req.ListId, req.IsOnline);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Dictionary<string, Dictionary<string, string>> GetSharePointListFields(SharePointListRequest req)
        {
            return new SharePointListDataSourceAction(ActionId).GetSharePointListFields(req.SiteUrl, req.UseNetworkCredentials, req.UserName, req.Password, req.ListId, req.IsOnline);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public object TestCamlQuery(SharePointListRequest req)
        {
            return new { Rows = new SharePointListDataSourceAction(ActionId).TestCamlQuery(req.SiteUrl, req.UseNetworkCredentials, req.UserName, req.Password, req.ListId, req.Query, req.InputParameters, req.IsOnline) };
        }

        /// <summary>
        /// The site is reached: its lists, their names by their ids.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Dictionary<string, string> TestSharePointListConnection(SharePointListRequest req)
        {
            return new SharePointListDataSourceAction(ActionId).GetSharePointLists(req.SiteUrl, req.UseNetworkCredentials, req.UserName, req.Password, false);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Dictionary<string, string> TestSharePointOnlineListConnection(SharePointListRequest req)
        {
            return new SharePointListDataSourceAction(ActionId).GetSharePointLists(req.SiteUrl, false, req.UserName, req.Password, true);
        }

        /// <summary>
        /// A SharePoint site and list as the designer reaches them, and the CAML query it runs with its input parameters.
        /// </summary>
        public class SharePointListRequest
        {
            public string SiteUrl { get; set; }

            public bool UseNetworkCredentials { get; set; }

            public string UserName { get; set; }

            public string Password { get; set; }

            public Guid ListId { get; set; }

            public bool IsOnline { get; set; }

            public string Query { get; set; }

            public Dictionary<string, string> InputParameters { get; set; }
        }
    }
}
