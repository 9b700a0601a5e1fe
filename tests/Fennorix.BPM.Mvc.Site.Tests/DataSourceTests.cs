using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// A database data source's query tried from its panel: the Backend API runs it on PostgreSQL.
    /// </summary>
    public class DataSourceTests
    {
        private static JObject TestSqlQuery(string query)
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                var reply = browser.PostAsync("ComponentIntegration/TestSqlQuery", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "connectionProperties.Provider", "Npgsql" },
                    { "connectionProperties.ConnectionString", "Host=127.0.0.1;Username=fennorix;Password=fennorix;Database=fennorix" },
                    { "query", query },
                    { "inputParameters[0].Key", "login" }, { "inputParameters[0].Value", "administrator" },
                    { "outputParameters[0].Key", "0" }, { "outputParameters[0].Value", "Login" },
                    { "dataSourceValidations.IsDescriptionRequired", "true" }
                })).Result;
                return JObject.Parse(reply.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void ADatabaseQueryWithAnInputParameterGivesItsRowsAndMapsItsColumnsToTheOutputParameters()
        {
            var panel = TestSqlQuery("SELECT login_name, name FROM app_user WHERE login_name = @login");

            var table = panel["properties"].First(p => (string)p["name"] == "QueryResult");
            Assert.Equal("administrator", (string)table["dataList"].Single()["login_name"]);
            Assert.Equal("Login", (string)panel["modelObject"]["login_name"]);
            Assert.Equal(string.Empty, (string)panel["modelObject"]["name"]);
        }

        [Fact]
        public void AQueryWithoutADescriptionColumnIsRefusedWhereTheControlShowsDescriptions()
        {
            var reply = TestSqlQuery("SELECT login_name FROM app_user WHERE login_name = @login");

            Assert.Equal("Error", (string)reply["result"]);
            Assert.Contains("description column", (string)reply["message"]);
        }
    }
}
