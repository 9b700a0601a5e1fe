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
using Npgsql;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Web.ServicesAPI.Tests
{
    public class AsmxTests
    {
        /// <summary>
        /// Result elements are in this namespace. Element and Descendants match full names, so
        /// every name is qualified with it.
        /// </summary>
        private static readonly XNamespace Tempuri = "http://tempuri.org/";

        private static HttpResponseMessage CallGetPackageViewData(string password, Guid viewId)
        {
            return Call("WebLists", "GetPackageViewData", "<request><ViewId>" + viewId + "</ViewId><PageSize>10</PageSize><PageNumber>1</PageNumber></request>", password);
        }

        private static HttpResponseMessage Call(string service, string method, string parameters, string password)
        {
            // A SOAP 1.1 envelope whose method element is in the tempuri namespace. parameters is
            // inserted as raw XML, not escaped.
            var envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + method + " xmlns=\"http://tempuri.org/\">" + parameters + "</" + method + ">"
                + "</soap:Body></soap:Envelope>";
            var client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };
            // Basic authentication: "administrator:" plus the password, UTF-8 encoded and then
            // Base64.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("administrator:" + password)));
            // The SOAPAction header must name the same method, in quotes.
            client.DefaultRequestHeaders.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
            return client.PostAsync(Services.AsmxUrl + service + ".asmx", new StringContent(envelope, Encoding.UTF8, "text/xml")).Result;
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
            // The view is created through the backend API; its ListId is the id the SOAP call asks
            // for.
            var viewId = connector.Post<TemplateViewRequestResponse>("UpdateTemplateView", view).ListId;
            var myFlows = new PackageListRequest { PackageId = NewPackageRequest.RootPackageId, PageSize = 10, PageToRetrieve = 1 };
            myFlows.ColumnsToRetrieve.Add(new ColumnDescriptionBase("FlowName"));
            // RecordsCount of the same user's flows, read through the backend, is the figure the
            // SOAP answer must repeat.
            var expected = connector.Post<ListResponse>("GetMyFlows", myFlows).RecordsCount;

            var reply = CallGetPackageViewData("Fennorix.2026", viewId);
            var text = reply.Content.ReadAsStringAsync().Result;
            // The view is deleted before any assert, so a failing assert does not leave it behind.
            connector.Delete("DeleteTemplateView", new { viewId });
            var body = XDocument.Parse(text);

            // The body text is the assert message, so a fault shows its text.
            Assert.True(reply.StatusCode == HttpStatusCode.OK, text);
            var result = body.Descendants(Tempuri + "GetPackageViewDataResult").Single();
            Assert.Equal(expected.ToString(), result.Element(Tempuri + "RecordsCount").Value);
            // A wrong password is answered with 500.
            Assert.Equal(HttpStatusCode.InternalServerError, CallGetPackageViewData("wrong", viewId).StatusCode);
        }

        [Fact]
        public void WebOrganizationAnswersTheUsersOfAGroupOverSoap()
        {
            var group = Guid.NewGuid();
            // A group created per run with the administrator as its only member, so Single holds.
            TokenTests.Psql($"INSERT INTO app_group (id, tenant_id, node_id, name) VALUES ('{group}', '{Services.TenantId}', '11111111-1111-1111-1111-111111111111', 'SOAP readers'); INSERT INTO group_member VALUES ('{group}', '8f1c2d3e-0000-4000-8000-000000000002');");

            var reply = Call("WebOrganization", "GetUsersInGroup", "<groupId>" + group + "</groupId><excludeSubNodeMembers>false</excludeSubNodeMembers>", "Fennorix.2026");
            var text = reply.Content.ReadAsStringAsync().Result;

            Assert.True(reply.StatusCode == HttpStatusCode.OK, text);
            var users = XDocument.Parse(text).Descendants(Tempuri + "GetUsersInGroupResult").Single().Elements(Tempuri + "SimpleUserMessage");
            Assert.Equal("administrator", Assert.Single(users).Element(Tempuri + "LoginName").Value);
        }

        [Fact]
        public void WebOrganizationFindsTheAdministratorByLogonAndRefusesALogonWithoutDomain()
        {
            // The logon is given as domain\name. Without the domain, the service answers 500.
            var reply = Call("WebOrganization", "GetUserByLogon", "<logon>Default\\administrator</logon>", "Fennorix.2026");
            var text = reply.Content.ReadAsStringAsync().Result;

            Assert.True(reply.StatusCode == HttpStatusCode.OK, text);
            var user = XDocument.Parse(text).Descendants(Tempuri + "GetUserByLogonResult").Single();
            Assert.Equal("8f1c2d3e-0000-4000-8000-000000000002", user.Element(Tempuri + "Id").Value);
            Assert.Equal(HttpStatusCode.InternalServerError, Call("WebOrganization", "GetUserByLogon", "<logon>administrator</logon>", "Fennorix.2026").StatusCode);
        }

        [Fact]
        public void WebOperationsDelegatesATaskToItsAddressee()
        {
            Guid flow = Guid.NewGuid(), step = Guid.NewGuid(), stepTo = Guid.NewGuid();
            const string administrator = "8f1c2d3e-0000-4000-8000-000000000002";
            // A flow with one step and an addressee row that has no user. Delegation must fill in
            // the user and set the status to Assigned.
            TokenTests.Psql($"INSERT INTO flow (id, tenant_id, template_version_id, name, status) VALUES ('{flow}', '{Services.TenantId}', '{Guid.NewGuid()}', 'SOAP delegation', 0);"
                + $" INSERT INTO flow_step (id, flow_id, template_step_id, name, status) VALUES ('{step}', '{flow}', '{Guid.NewGuid()}', 'Review', 0);"
                + $" INSERT INTO flow_step_to (id, flow_step_id, flow_id, status) VALUES ('{stepTo}', '{step}', '{flow}', 0);");

            var reply = Call("WebOperations", "DelegateTask", $"<request><FlowId>{flow}</FlowId><FlowStepId>{step}</FlowStepId><FlowStepToId>{stepTo}</FlowStepToId>"
                + $"<Addressees><guid>{administrator}</guid></Addressees><Subject>Review</Subject><DelegateRoles>false</DelegateRoles></request>", "Fennorix.2026");

            Assert.True(reply.StatusCode == HttpStatusCode.OK, reply.Content.ReadAsStringAsync().Result);
            // The result is read straight from the database, not through the service.
            using (var connection = new NpgsqlConnection(WebPartTests.Database))
            {
                connection.Open();
                var read = new NpgsqlCommand("SELECT user_id, status FROM flow_step_to WHERE id = @id", connection);
                read.Parameters.AddWithValue("id", stepTo);
                using (var row = read.ExecuteReader())
                {
                    Assert.True(row.Read());
                    Assert.Equal(new Guid(administrator), row.GetGuid(0));
                    Assert.Equal((int)StepToStatus.Assigned, row.GetInt32(1));
                }
            }
        }

        [Fact]
        public void WebOrganizationFindsTheSecurityMembersHoldingAnExtendedProperty()
        {
            var office = Guid.NewGuid().ToString();
            // The property's value is a fresh guid, so the administrator is the only member
            // holding it.
            TokenTests.Psql($"INSERT INTO member_extended_property VALUES ('{Services.TenantId}', '8f1c2d3e-0000-4000-8000-000000000002', 'Office', '{office}');");

            var reply = Call("WebOrganization", "GetSecurityMembersByExtendedProperties", $"<properties><ExtendedPropertyMessage><Key>Office</Key><Value>{office}</Value></ExtendedPropertyMessage></properties><includeDisabled>true</includeDisabled>", "Fennorix.2026");
            var text = reply.Content.ReadAsStringAsync().Result;

            Assert.True(reply.StatusCode == HttpStatusCode.OK, text);
            var members = XDocument.Parse(text).Descendants(Tempuri + "GetSecurityMembersByExtendedPropertiesResult").Single().Elements(Tempuri + "SecurityMemberMessage");
            Assert.Equal("Administrator", Assert.Single(members).Element(Tempuri + "Name").Value);
        }
    }
}
