using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.DataSource;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's SOAP web service data sources (018's WebServiceDataSourceAction over
    /// the service's WSDL): its methods, the columns of a method's result, its address and a test call.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public object LoadWebServiceMethods(WebServiceQueryRequest req)
        {
            return new { Rows = new WebServiceDataSourceAction(ActionId).LoadWebServiceMethods(req.Url, req.UseNetworkCredentials, req.UserName, req.Password) };
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public string SetWebServiceUrl(WebServiceQueryRequest req)
        {
            return new WebServiceDataSourceAction(ActionId).SetWebServiceUrl(req.Url, req.UseNetworkCredentials, req.UserName, req.Password);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public List<string> WebServiceColumnMapping(WebServiceQueryRequest req)
        {
            return new WebServiceDataSourceAction(ActionId).WebServiceColumnMapping(req.Url, req.UseNetworkCredentials, req.UserName, req.Password, req.Method);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public object TestWebServiceQuery(WebServiceQueryRequest req)
        {
            return new
            {
                Rows = new WebServiceDataSourceAction(ActionId).TestWebServiceQuery(req.Url, req.UseNetworkCredentials, req.UserName, req.Password, req.Method, req.ParametersValues,
                    req.ColumnMappings?.Where(m => !string.IsNullOrEmpty(m.ColumnName)).ToDictionary(m => m.ColumnName, m => m.Property))
            };
        }

        /// <summary>
        /// A SOAP web service as the designer reaches it, the method it calls with its values and the fields of its result mapped to columns.
        /// </summary>
        public class WebServiceQueryRequest
        {
            public string Url { get; set; }

            public bool UseNetworkCredentials { get; set; }

            public string UserName { get; set; }

            public string Password { get; set; }

            public string Method { get; set; }

            public object[] ParametersValues { get; set; }

            public List<ColumnMapping> ColumnMappings { get; set; }
        }
    }
}
