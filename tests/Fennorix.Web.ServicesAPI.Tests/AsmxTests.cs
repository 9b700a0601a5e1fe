using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Linq;
using System.Xml.Linq;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Web.ServicesAPI.Tests
{
    public class AsmxTests
    {
        private static readonly XNamespace Tempuri = "http://tempuri.org/";

        private static HttpResponseMessage CallGetPackageViewData(string password, Guid viewId)
        {
            var envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<GetPackageViewData xmlns=\"http://tempuri.org/\"><request><ViewId>" + viewId + "</ViewId><PageSize>10</PageSize><PageNumber>1</PageNumber></request></GetPackageViewData>"
                + "</soap:Body></soap:Envelope>";
            var client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("administrator:" + password)));
            client.DefaultRequestHeaders.Add("SOAPAction", "\"http://tempuri.org/GetPackageViewData\"");
            return client.PostAsync(Services.AsmxUrl + "WebLists.asmx", new StringContent(envelope, Encoding.UTF8, "text/xml")).Result;
        }

        [Fact]
        public void WebListsAnswersAViewsRowsOverSoapAndRefusesAWrongPassword()
        {
            var config = new ServerConfig(Services.BackendApiUrl, "FennorixWebSite", "WebSite");
            var session = new SessionManager().LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);
            var view = new TemplateViewMessage
            {
                Name = "My flows", ListType = ViewType.MyFlows, PackageId = NewPackageRequest.RootPackageId, PageSize = 10,
                Columns = new List<ColumnAppearance> { new ColumnAppearance("FlowName", "FlowName"), new ColumnAppearance("FlowNumber", "FlowNumber") }
            };
            var viewId = connector.Post<TemplateViewRequestResponse>("UpdateTemplateView", view).ListId;
            var myFlows = new PackageListRequest { PackageId = NewPackageRequest.RootPackageId, PageSize = 10, PageToRetrieve = 1 };
            myFlows.ColumnsToRetrieve.Add(new ColumnDescriptionBase("FlowName"));
            var expected = connector.Post<ListResponse>("GetMyFlows", myFlows).RecordsCount;

            var reply = CallGetPackageViewData("Fennorix.2026", viewId);
            var text = reply.Content.ReadAsStringAsync().Result;
            connector.Delete("DeleteTemplateView", new { viewId });
            var body = XDocument.Parse(text);

            Assert.True(reply.StatusCode == HttpStatusCode.OK, text);
            var result = body.Descendants(Tempuri + "GetPackageViewDataResult").Single();
            Assert.Equal(expected.ToString(), result.Element(Tempuri + "RecordsCount").Value);
            Assert.Equal(HttpStatusCode.InternalServerError, CallGetPackageViewData("wrong", viewId).StatusCode);
        }
    }
}
