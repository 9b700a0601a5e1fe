using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BusinessLayer.Models;
using Fennorix.ComponentIntegration.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    public class ComponentIntegrationTests
    {
        [Fact]
        public void TheCodeOfARestCallMappedToTheTemplatesDataIsGeneratedThroughTheDesignersAction()
        {
            // The REST service the component is designed against: its description is read by the Backend API.
            var service = new TcpListener(IPAddress.Loopback, 0);
            service.Start();
            var port = ((IPEndPoint)service.LocalEndpoint).Port;
            // This answers every connection with an empty JSON object; Content-Length 2 is the
            // length of {}. Stop makes the waiting accept throw, which ends the loop.
            Task.Run(() =>
            {
                // Each component the Backend API configures reads it.
                while (true)
                {
                    using (var client = service.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        stream.Read(new byte[4096], 0, 4096);
                        var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: 2\r\nConnection: close\r\n\r\n{}");
                        stream.Write(reply, 0, reply.Length);
                    }
                }
            });

            Assert.NotNull(Sites.SiteUrl);
            var config = new ServerConfig(Sites.ApiUrl, "FennorixBPMWeb", "WebSite");
            var session = new SessionManager().LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);
            // Find gives null if the Backend API offers no component with this design view.
            var rest = connector.Get<List<IntegrationComponentDescriptorModel>>("GetIntegrationComponentClasses").Find(c => c.DesignViewName == "RestWebServiceIntegration");
            var component = new IntegrationComponentMethodModel
            {
                IntegrationComponent = rest,
                ParameterConfiguration = new Dictionary<string, string>
                {
                    { "Url", "http://127.0.0.1:" + port + "/orders" }, { "UseNetworkCredentials", "false" }, { "UserName", "" }, { "Password", "" },
                    { "Method", "orders" }, { "HttpMethod", "POST" }, { "UrlSegments", "[]" }, { "HttpHeaders", "[]" },
                    { "InputObject", JsonConvert.SerializeObject(new[] { new ObjectTree { Name = "customer" } }) },
                    { "OutputObject", JsonConvert.SerializeObject(new[] { new ObjectTree { Name = "id" } }) }
                }
            };

            // The methods are keyed by the Method parameter's value. The first one found under
            // orders is mapped.
            component.Method = connector.Post<Dictionary<string, List<ComponentMethodModel>>>("GetIntegrationComponentMethods", component)["orders"][0];
            // The input customer is mapped to the template's Customer data. The output id, the
            // first sub-property of the second argument, is mapped to OrderId.
            component.Method.Arguments[0].Parameter = new IntegrationParameter { Name = "Customer" };
            component.Method.Arguments[1].DynamicDataType.SubProperties[0].Parameter = new IntegrationParameter { Name = "OrderId" };
            // The designer's action asks the Backend API for the code of the methods mapped so.
            string code;
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                // The action takes the component by its class id with its configuration, next to
                // the mapped method.
                var methods = JsonConvert.SerializeObject(new[] { new { IntegrationComponent = new { ComponentClassId = rest.IntegrationComponentId, component.ParameterConfiguration }, component.Method } });
                var reply = browser.PostAsync("ComponentIntegration/CreateIntegrationCode", new FormUrlEncodedContent(new Dictionary<string, string> { { "methods", methods } })).Result;
                code = (string)JObject.Parse(reply.Content.ReadAsStringAsync().Result)["data"]["code"];
            }
            // The listener is stopped only once the code has come back.
            service.Stop();

            Assert.Contains("RestHelper.GetRestClient(\"http://127.0.0.1:" + port + "/orders\"", code);
            Assert.Contains("Parameters.Add(\"customer\",GetParameterData(\"Customer\").Value);", code);
            Assert.Contains("\"orders\", HttpMethod.POST,", code);
            Assert.Contains("GetParameterData(\"OrderId\").Value = ", code);
        }
    }
}
