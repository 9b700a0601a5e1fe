/*
 * Tests the C# code that the database, SharePoint and REST integration components generate. The
 * database and SharePoint components read their schema through an ExecuteQueryFunc hook. Most
 * tests replace that hook with canned DataSets and record the arguments it receives. One
 * SharePoint test and the REST tests instead answer from a local HttpListener on a free port. Each
 * test takes a component's classes and members, binds process parameters to arguments where
 * needed, and checks fragments of the generated code and of the initialization code, including how
 * names and literals are escaped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Fennorix.ComponentIntegration.DatabaseIntegration;
using Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationCalls;
using Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationClasses;
using Fennorix.ComponentIntegration.Interfaces;
using Fennorix.ComponentIntegration.RestWebServiceIntegration;
using Fennorix.ComponentIntegration.SharePointIntegration;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.Steps.Tests
{
    public class CodeGeneratorTests
    {
        /// <summary>
        /// The backslash in the data source must come out doubled inside the generated string
        /// literal.
        /// </summary>
        private const string ConnectionString = @"Data Source=srv-01\SQL;Initial Catalog=Sales_DB";

        private static DataSet Set(params DataTable[] tables)
        {
            var set = new DataSet();
            foreach (DataTable table in tables)
            {
                set.Tables.Add(table);
            }
            return set;
        }

        /// <summary>
        /// A column named Editable is typed bool and every other column is a string. Row values are
        /// matched to columns by position.
        /// </summary>
        private static DataTable Table(string name, string[] columns, params object[][] rows)
        {
            var table = new DataTable(name);
            foreach (string column in columns)
            {
                table.Columns.Add(column, column == "Editable" ? typeof(bool) : typeof(string));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Answers the component's schema queries the way INFORMATION_SCHEMA would, for a table
        /// Orders (Id int key, Customer nvarchar, Total decimal).
        /// </summary>
        private static DatabaseComponent DatabaseComponent(List<string[]> calls)
        {
            var component = new DatabaseComponent("System.Data.SqlClient", "srv-01", "Sales_DB", ConnectionString);
            // The first three arguments are provider, connection string and database, and the
            // fourth is the query text.
            component.ExecuteQueryFunc = arguments =>
            {
                calls.Add(arguments);
                string query = arguments[3];
                if (query.StartsWith("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES"))
                {
                    return Set(Table("Tables", new[] { "TABLE_NAME" }, new object[] { "Orders" }));
                }
                // Items.Sku belongs to a table that the tables answer does not list. The upsert's
                // arguments turn out to be only the Orders columns.
                if (query.StartsWith("SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS"))
                {
                    return Set(Table("Columns", new[] { "TABLE_NAME", "COLUMN_NAME", "DATA_TYPE" },
                        new object[] { "Items", "Sku", "varchar" },
                        new object[] { "Orders", "Id", "int" },
                        new object[] { "Orders", "Customer", "nvarchar" },
                        new object[] { "Orders", "Total", "decimal" }));
                }
                // This answer gives the real column types and marks Id as the primary key, and the
                // generated upsert reads both.
                if (query == "SELECT * FROM Orders")
                {
                    var orders = new DataTable("Orders");
                    orders.Columns.Add("Id", typeof(int));
                    orders.Columns.Add("Customer", typeof(string));
                    orders.Columns.Add("Total", typeof(decimal));
                    orders.PrimaryKey = new[] { orders.Columns["Id"] };
                    return Set(orders);
                }
                // Any other query gets an empty one-column table.
                return Set(Table("Catalog", new[] { "TABLE_NAME" }));
            };
            return component;
        }

        [Fact]
        public void DatabaseUpsertIsGeneratedFromTheSchemaTheHookReturns()
        {
            var calls = new List<string[]>();
            DatabaseComponent component = DatabaseComponent(calls);

            // The component offers three classes, in this order.
            Assert.Equal(new[] { "Procedures", "Queries", "Upserts" }, component.Classes.Select(c => c.ClassName));
            var upsert = (UpsertCall)component.Classes.OfType<UpsertsClass>().Single().GetMembers().Single();
            Assert.Equal(new[] { "Id", "Customer", "Total" }, upsert.Arguments.Select(a => a.Name));
            Assert.Equal(new[] { typeof(int), typeof(string), typeof(decimal) }, upsert.Arguments.Select(a => a.DataType));

            // Only Id and Customer are bound, so Total stays out of the generated code entirely.
            upsert.Arguments[0].Parameter = new IntegrationParameter("orderId", typeof(int));
            upsert.Arguments[1].Parameter = new IntegrationParameter("customer", typeof(string));
            string code = upsert.GenerateCode();

            // The helper variable is built from server "srv-01" and database "Sales_DB" with the
            // punctuation dropped and "AT" between them.
            Assert.StartsWith("public srv01ATSalesDB.__RowBase Orders Call\n{\n    get\n", code);
            Assert.Contains("if (Qframework.Common.DatabaseHelper.CompareColumns(this._Customer.Provider, this.Customer.@Customer) && _Orders.Validate(", code);
            Assert.Contains("Name = \"@Customer\", DbType = DbType.String, Value = customer})", code);
            Assert.Contains("Orders __CurrentOrders = this._Orders.GetDirtyRecord(Id, Customer, this.@Id, this.@Customer);", code);
            Assert.Contains("_Orders.Validate(Id = @Id))", code);
            // The bound parameter orderId becomes the nullable check around the key.
            Assert.Contains("if (((orderId?)orderId:null))", code);
            Assert.Contains("return __CurrentOrders;", code);
            Assert.DoesNotContain("Total", code);
            // Every schema query was made with the component's provider, connection string and
            // database.
            Assert.All(calls, c => Assert.Equal(new[] { "System.Data.SqlClient", ConnectionString, "Sales_DB" }, c.Take(3)));
        }

        [Fact]
        public void DatabaseQueryUsesItsBoundArgumentsAndTheProviderMarker()
        {
            DatabaseComponent component = DatabaseComponent(new List<string[]>());
            // Customer is an output and bound, Total is an output and unbound, and Id is an input
            // bound to "order-id".
            var query = new QueryCall("Orders", component.Classes.OfType<QueriesClass>().Single());
            query.Arguments = new List<IIntegrationArgument>
            {
                new DatabaseIntegrationArgument(query) { Name = "Customer", ArgumentDirection = ParameterDirection.Output, DBType = DbType.String, DataType = typeof(string), Parameter = new IntegrationParameter("customer", typeof(string)) },
                new DatabaseIntegrationArgument(query) { Name = "Total", ArgumentDirection = ParameterDirection.Output, DBType = DbType.Decimal, DataType = typeof(decimal) },
                new DatabaseIntegrationArgument(query) { Name = "Id", ArgumentDirection = ParameterDirection.Input, DBType = DbType.Int32, DataType = typeof(int), Parameter = new IntegrationParameter("order-id", typeof(int)) },
            };

            string code = query.GenerateCode();

            // Only the bound output Customer is selected, and the input Id becomes the WHERE
            // parameter. The parameter name "order-id" is written as the identifier order_id.
            Assert.Contains("__fennorix_compConnection.Query(\"SELECT Customer FROM Orders WHERE Id = @Id\",new {Direction = ParameterDirection.Input, Name = \"@Id\", DbType = DbType.Int32, Value = order_id)); }", code);
            Assert.Equal("DatabaseHelper srv01ATSalesDB = new DatabaseHelper(\"System.Data.SqlClient\", \"Data Source=srv-01\\\\SQL;Initial Catalog=Sales_DB\", Database = \"Sales_DB\");", component.InitializationCode());
        }

        [Fact]
        public void DatabaseTargetPartWithASpaceIsClosedWithItsBracket()
        {
            DatabaseComponent component = DatabaseComponent(new List<string[]>());
            var upsert = new UpsertCall("dbo.Order Lines", component.Classes.OfType<UpsertsClass>().Single());
            var queries = new List<string>();
            // The hook is replaced after construction, so only the queries made for this upsert's
            // schema are recorded.
            component.ExecuteQueryFunc = arguments => { queries.Add(arguments[3]); return new DataSet(); };

            // Reading TableSchema issues the SELECT that the next assertion checks.
            Assert.NotNull(upsert.TableSchema);

            // Only the part with the space is bracketed, and the schema part dbo is left as
            // written.
            Assert.Equal("SELECT * FROM dbo.[Order Lines]", queries[0]);
        }

        [Fact]
        public void DatabaseOnANamedInstanceGetsAVariableNameWithoutTheBackslash()
        {
            // For the named instance, server srv-01\SQL gives srv01SQL in the variable name.
            var component = new DatabaseComponent("System.Data.SqlClient", @"srv-01\SQL", "Sales_DB", ConnectionString);

            Assert.StartsWith("DatabaseHelper srv01SQLATSalesDB = new DatabaseHelper(", component.InitializationCode());
        }

        [Fact]
        public void SharePointCreateItemIsGeneratedFromTheListMetadata()
        {
            Guid listId = Guid.NewGuid();
            var queries = new List<string[]>();
            var component = new SharePointComponent("http://sp.local/sites/hr", false, "svc", "secret", listId);
            component.ExecuteQueryFunc = parameters =>
            {
                queries.Add(parameters);
                // The sixth parameter names the metadata asked for. Every other request is
                // answered with the fields table.
                switch (parameters[5])
                {
                    case "Metadata:Lists":
                        // A second list is listed too, so the component must pick its list by
                        // listId.
                        return Set(Table("Lists", new[] { "Id", "Name" }, new object[] { Guid.NewGuid().ToString(), "Other" }, new object[] { listId.ToString(), "Leave Requests" }));
                    case "Metadata:ContentTypes":
                        return Set(Table("ContentTypes", new[] { "Id", "Name" }, new object[] { "0x0100AB", "Leave.Request" }));
                    default:
                        return Set(Table("Fields", new[] { "Name", "Title", "Type", "Editable" },
                            new object[] { "Title", "Title", "Text", true },
                            new object[] { "Approver", "Approver", "User", true },
                            new object[] { "Attachments", "Attachments", "Attachments", true },
                            new object[] { "ContentType", "Content Type", "Choice", true },
                            new object[] { "Modified", "Modified", "DateTime", false }));
                }
            };

            // The class carries the content type's name.
            var contentType = (SharePointIntegrationClass)component.Classes.Single(c => c.ClassName == "Leave.Request");
            var create = contentType.GetMembers().OfType<CreateItemCall>().Single();
            // Attachments, ContentType and the read-only Modified are left out. The two remaining
            // fields come out as Approver then Title, not in the order of the fields table.
            Assert.Equal(new[] { "Approver", "Title" }, create.Arguments.Select(a => a.Name));
            create.Arguments[0].Parameter = new IntegrationParameter("manager", typeof(string));
            create.Arguments[1].Parameter = new IntegrationParameter("subject", typeof(string));

            string code = create.GenerateCode();

            // The variable names join the operation name with the content type name, with the dot
            // turned into an underscore.
            string item = "listItemCreateItemOperationNameLeave_Request";
            Assert.Contains("List listCreateItemOperationNameLeave_Request = clientLeave_Requests.Web.Lists.GetById(configLeave_Requests.ListId);", code);
            // The user field's value passes through GetMemberNames, and the text field's does not.
            Assert.Contains(item + "[\"Approver\"] = SharePointHelper.GetFieldValue(GetMemberNames(GetParameterData(\"manager\")", code);
            Assert.Contains(item + "[\"Title\"] = SharePointHelper.GetFieldValue(GetParameterData(\"subject\")", code);
            // The content type id is written from the metadata answer.
            Assert.Contains(item + "[\"ContentTypeId\"] = \"0x0100AB\";", code);
            Assert.EndsWith(item + ".Update();\n    clientLeave_Requests.ExecuteQuery();\n", code);
            Assert.Contains("using (ClientContext clientLeave_Requests = SharePointHelper.CreateClientContext(configLeave_Requests.SiteUrl,", component.InitializationCode());
            // For this content type the upload call generates no code.
            Assert.Equal(string.Empty, contentType.GetMembers().OfType<UploadDocumentCall>().Single().GenerateCode());
            // The first five hook parameters are the constructor values as strings, with the flag
            // written as "False".
            Assert.Equal(new[] { "http://sp.local/sites/hr", "False", "svc", "secret", listId.ToString() }, queries.Last().Take(5));
        }

        [Fact]
        public void SharePointDomainUserAndPasswordStayValidLiteralsInTheGeneratedCode()
        {
            Guid listId = Guid.NewGuid();
            var component = new SharePointComponent("http://sp.local/sites/hr", true, @"CORP\svc", "pa\"ss", listId);
            component.ExecuteQueryFunc = parameters => Set(Table("Lists", new[] { "Id", "Name" }, new object[] { listId.ToString(), "Leave Requests" }));

            string code = component.InitializationCode();

            // The backslash in the user name and the quote in the password are escaped inside
            // ordinary string literals.
            Assert.Contains("configLeave_Requests.UserName = \"CORP\\\\svc\";", code);
            Assert.Contains("configLeave_Requests.Password = \"pa\\\"ss\";", code);
        }

        [Fact]
        public void SharePointMetadataIsReadFromTheSiteWithoutAHook()
        {
            Guid listId = Guid.NewGuid();
            int port = FreePort();
            var paths = new List<string>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // The server answers exactly two requests, so serve.Wait returns only after both
                // metadata calls were made. The content-types path gets two entries, and any other
                // path gets the list.
                Task serve = Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        HttpListenerContext context = listener.GetContext();
                        string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                        paths.Add(path);
                        string json = path.EndsWith("/contenttypes")
                            ? "{\"value\":[{\"Id\":{\"StringValue\":\"0x0120\"},\"Name\":\"Folder\"},{\"Id\":{\"StringValue\":\"0x0101\"},\"Name\":\"Document\"}]}"
                            : "{\"value\":[{\"Id\":\"" + listId + "\",\"Title\":\"Shared.Documents\"}]}";
                        byte[] body = Encoding.UTF8.GetBytes(json);
                        context.Response.ContentType = "application/json";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
                var component = new SharePointComponent("http://127.0.0.1:" + port + "/sites/hr", false, @"CORP\svc", "secret", listId);

                // The first class is skipped. The content types come back sorted by name, Document
                // before Folder, the reverse of the order served.
                Assert.Equal(new[] { "Document", "Folder" }, component.Classes.Skip(1).Select(c => c.ClassName));
                // The list title's dot becomes an underscore in the component name.
                Assert.Equal("Shared_Documents", component.CodeFriendlyComponentName);
                serve.Wait();
            }
            // The content types were fetched before the lists.
            Assert.Equal(new[] { "/sites/hr/_api/web/lists(guid'" + listId + "')/contenttypes", "/sites/hr/_api/web/lists" }, paths);
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick a free port, which is read and released. It is
            // only known to be free at that moment.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void RestCallIsGeneratedFromTheConfiguredObjectsAndNeedsAReachableService()
        {
            int port = FreePort();
            var config = new Dictionary<string, string>
            {
                ["Url"] = "http://127.0.0.1:" + port + "/api/orders/",
                ["UseNetworkCredentials"] = "false",
                ["UserName"] = "",
                ["Password"] = "",
                ["Method"] = "CreateOrder",
                ["HttpMethod"] = "POST",
                ["InputObject"] = "[{\"Name\":\"customer\",\"Parameter\":{\"Name\":\"cust\"}},{\"Name\":\"lines\",\"SubProperties\":[{\"Name\":\"sku\",\"Parameter\":{\"Name\":\"sku\"}}]}]",
                ["OutputObject"] = "[{\"Name\":\"orderId\",\"Parameter\":{\"Name\":\"newOrder\"}}]",
                ["UrlSegments"] = "[\"id\"]",
                ["HttpHeaders"] = "[{\"Key\":\"X-Tenant\",\"Value\":\"tenant\"}]",
            };

            string code;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // One request is answered with a minimal Swagger 2.0 document.
                Task serve = listener.GetContextAsync().ContinueWith(request =>
                {
                    byte[] body = Encoding.UTF8.GetBytes("{\"swagger\":\"2.0\"}");
                    request.Result.Response.OutputStream.Write(body, 0, body.Length);
                    request.Result.Response.Close();
                });
                var component = new RestWebServiceComponent(null, config);
                // Reading Classes fetches the service description, so the listener must still be
                // running here.
                code = component.Classes.Single().GetMembers().Single().GenerateCode();
                serve.Wait();
            }

            // The generated names begin with the URL's digits and path, without punctuation,
            // followed by the method name and "Assembly".
            string prefix = "127001apiordersCreateOrderAssembly";
            Assert.Contains(prefix + "Parameters.Add(\"customer\",GetParameterData(\"cust\").Value);\n", code);
            // The nested lines object becomes a dictionary of its sub-properties.
            Assert.Contains(prefix + "Parameters.Add(\"lines\",new Dictionary<string,object> { { \"sku\", GetParameterData(\"sku\").Value } });\n", code);
            Assert.Contains(prefix + "UrlSegments.Add(new KeyValuePair<string,string>(\"id\",\"id\"));\n", code);
            Assert.Contains(prefix + "HttpHeaders.Add(new KeyValuePair<string,string>(\"X-Tenant\",GetParameterData(\"tenant\").Value.ToString()));\n", code);
            Assert.Contains("dynamic " + prefix + "Result = JObject.Parse(RestHelper.Invoke(" + prefix + ", \"CreateOrder\", HttpMethod.POST,", code);
            Assert.EndsWith("GetParameterData(\"newOrder\").Value = " + prefix + "Result[\"orderId\"]?.ToString();\n", code);

            // The listener is closed by now, so reading Classes on a new component fails with a
            // FunctionalException.
            var unreachable = new RestWebServiceComponent(null, config);
            Assert.Throws<FunctionalException>(() => unreachable.Classes);
        }

        [Fact]
        public void RestPasswordWithABackslashOrQuoteStaysAValidLiteralInTheGeneratedCode()
        {
            var component = new RestWebServiceComponent(new Uri("http://orders.local/api/"), false, @"CORP\svc", "pa\\ss\"");

            // The user name is emitted as a verbatim literal, while the password's backslash and
            // quote are escaped inside a regular literal.
            Assert.EndsWith(", false, @\"CORP\\svc\",\"pa\\\\ss\\\"\");\n", component.InitializationCode());
        }
    }
}
