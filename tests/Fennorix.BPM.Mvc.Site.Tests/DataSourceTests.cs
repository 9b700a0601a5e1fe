using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// A database data source's query tried from its panel: the Backend API runs it on PostgreSQL.
    /// </summary>
    public class DataSourceTests
    {
        /// <summary>
        /// Every call logs on with a new client. The login reply is not checked.
        /// </summary>
        private static JObject Post(string action, Dictionary<string, string> form)
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                return JObject.Parse(browser.PostAsync(action, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
            }
        }

        private static JObject TestSqlQuery(string query, string login = "administrator")
        {
            return Post("ComponentIntegration/TestSqlQuery", new Dictionary<string, string>
                {
                    { "connectionProperties.Provider", "Npgsql" },
                    { "connectionProperties.ConnectionString", "Host=127.0.0.1;Username=fennorix;Password=fennorix;Database=fennorix" },
                    { "query", query },
                    { "inputParameters[0].Key", "login" }, { "inputParameters[0].Value", login },
                    { "outputParameters[0].Key", "0" }, { "outputParameters[0].Value", "Login" },
                    { "dataSourceValidations.IsDescriptionRequired", "true" }
                });
        }

        [Fact]
        public void ADatabaseQueryWithAnInputParameterGivesItsRowsAndMapsItsColumnsToTheOutputParameters()
        {
            var panel = TestSqlQuery("SELECT login_name, name FROM app_user WHERE login_name = @login");

            var table = panel["properties"].First(p => (string)p["name"] == "QueryResult");
            Assert.Equal("administrator", (string)table["dataList"].Single()["login_name"]);
            // The first column, login_name, maps to Login.
            Assert.Equal("Login", (string)panel["modelObject"]["login_name"]);
            // The second column, which is not mapped, reads as an empty string.
            Assert.Equal(string.Empty, (string)panel["modelObject"]["name"]);
        }

        [Fact]
        public void ADatabaseQueryOfNoRowsGivesAnEmptyResult()
        {
            // No user is named nobody, so no row comes back and nothing is mapped.
            var panel = TestSqlQuery("SELECT login_name, name FROM app_user WHERE login_name = @login", "nobody");

            var table = panel["properties"].First(p => (string)p["name"] == "QueryResult");
            Assert.Empty(table["dataList"]);
            Assert.Empty((JObject)panel["modelObject"]);
        }

        [Fact]
        public void AQueryWithoutADescriptionColumnIsRefusedWhereTheControlShowsDescriptions()
        {
            // With one column there is no description column, which the required description
            // refuses.
            var reply = TestSqlQuery("SELECT login_name FROM app_user WHERE login_name = @login");

            Assert.Equal("Error", (string)reply["result"]);
            Assert.Contains("description column", (string)reply["message"]);
        }

        [Fact]
        public void ARestServicesArrayAnswerGivesARowForEachItemWithItsValuesByTheirPaths()
        {
            // This answers exactly one connection and keeps the request it read.
            var service = new TcpListener(IPAddress.Loopback, 0);
            service.Start();
            string request = null;
            Task.Run(() =>
            {
                using (var client = service.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var buffer = new byte[4096];
                    // A single read is enough, because the assertion only needs the request line.
                    request = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    var body = Encoding.ASCII.GetBytes("[{\"id\":1,\"customer\":{\"name\":\"Ann\"}},{\"id\":2,\"customer\":{\"name\":\"Bob\"}}]");
                    // Content-Length is the byte count of the body, sent after the headers.
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(reply, 0, reply.Length);
                    stream.Write(body, 0, body.Length);
                }
            });

            var panel = Post("ComponentIntegration/TestRestWebServiceQuery", new Dictionary<string, string>
            {
                { "connectionProperties.Url", "http://127.0.0.1:" + ((IPEndPoint)service.LocalEndpoint).Port + "/api" },
                { "method", "orders" }, { "httpMethod", "GET" }
            });
            service.Stop();

            Assert.StartsWith("GET /api/orders HTTP/1.1", request);
            var rows = panel["properties"].First(p => (string)p["name"] == "QueryResult")["dataList"];
            // Nested values are flattened into columns named by their dotted paths, here
            // customer.name.
            Assert.Equal(new[] { "Ann", "Bob" }, rows.Select(r => (string)r["customer.name"]));
            // The model object maps each column path to itself.
            Assert.Equal("customer.name", (string)panel["modelObject"]["customer.name"]);
        }
    }
}
