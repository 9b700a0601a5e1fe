using System;
using System.Data;
using System.Net;
using System.Text;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Fennorix.Sharepoint.WebParts.BusinessLayer.wsSharepoint
{
    /// <summary>
    /// The SOAP client of the ASMX service WebLists (065). The caller's credentials go with every
    /// call as HTTP Basic.
    /// </summary>
    [WebServiceBinding(Name = "WebListsSoap", Namespace = "http://tempuri.org/")]
    public class WebLists : SoapHttpClientProtocol
    {
        /// <summary>
        /// Credentials must stay a NetworkCredential, since GetWebRequest casts them back.
        /// </summary>
        public WebLists(string url, string userName, string password)
        {
            Url = url;
            Credentials = new NetworkCredential(userName, password);
        }

        [SoapDocumentMethod("http://tempuri.org/GetPackageViewData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public PackageViewDataResponse GetPackageViewData(PackageViewDataRequest request)
        {
            // The reply's first element is the response; the SOAP action and namespaces above must
            // match the service's.
            return (PackageViewDataResponse)Invoke("GetPackageViewData", new object[] { request })[0];
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var request = base.GetWebRequest(uri);
            var credential = (NetworkCredential)Credentials;
            // Sent on every request rather than after a challenge: user name and password joined
            // by a colon, UTF-8 encoded, then Base64, e.g. "a" and "b" give "Basic YTpi".
            request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(credential.UserName + ":" + credential.Password));
            return request;
        }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class PackageViewDataRequest
    {
        public Guid ViewId { get; set; }

        public Guid PackageId { get; set; }

        public int PageSize { get; set; }

        public int PageNumber { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class PackageViewDataResponse
    {
        public DataTable Data { get; set; }

        public int RecordsCount { get; set; }
    }

    /// <summary>
    /// A view's rows as the web parts read them: the list's table in a data set.
    /// </summary>
    public class PackageViewDataResponseBC
    {
        /// <summary>
        /// A data set where PackageViewDataResponse holds a bare table.
        /// </summary>
        public DataSet Data { get; set; }

        public int RecordsCount { get; set; }
    }
}
