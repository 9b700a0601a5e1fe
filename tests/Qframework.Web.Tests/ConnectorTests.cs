using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Common.Exceptions;
using Xunit;

namespace Qframework.Web.Tests
{
    public class ConnectorTests
    {
        public class UserReply
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void CallsOperationsWithSessionTenantAndArguments()
        {
            using (var backEnd = new TestBackEnd())
            {
                var sessionId = Guid.NewGuid();
                var tenantId = Guid.NewGuid();
                // Each reply is registered under its operation name, and every call is recorded in
                // Requests in order.
                backEnd.Reply("GetUser", "{\"Id\":5,\"Name\":\"Ann\"}");
                backEnd.Reply("GetActiveTenants", "[]");
                backEnd.Reply("Status", "\"Ready\"");
                var connector = new Connector(new ServerConfig(backEnd.ApiUrl, "WebSite", "WebSite"), () => sessionId, () => tenantId);

                var user = connector.Put<UserReply>("GetUser", new { Id = 5, Filter = "a b" });
                // An anonymous call without a tenant sends neither the SessionId nor the TenantId
                // header. An array argument becomes a repeated query key.
                var tenants = connector.AnonymousGetWithoutTenant<List<UserReply>>("GetActiveTenants", new { includeDisabled = true, names = new[] { "x", "y" } });
                var status = connector.GetAsync<string>("AIAssistant/Status").Result;

                var requests = backEnd.Requests.ToArray();
                Assert.Equal("Ann", user.Name);
                Assert.Empty(tenants);
                Assert.Equal("Ready", status);

                // The operation name is added after the "WebSite" path segment. A name with its
                // own segment, like "AIAssistant/Status", replaces it, as the third request shows.
                Assert.Equal("PUT", requests[0].Method);
                Assert.Equal("/api/WebSite/GetUser", requests[0].Path);
                Assert.Equal(sessionId.ToString(), requests[0].Headers["SessionId"]);
                Assert.Equal(tenantId.ToString(), requests[0].Headers["TenantId"]);
                Assert.Equal("a b", (string)JObject.Parse(requests[0].Body)["Filter"]);

                Assert.Equal("GET", requests[1].Method);
                // "names=x&names=y" is how the array argument arrives.
                Assert.Equal("?includeDisabled=true&names=x&names=y", requests[1].Query);
                Assert.False(requests[1].Headers.ContainsKey("SessionId"));
                Assert.False(requests[1].Headers.ContainsKey("TenantId"));

                Assert.Equal("/api/AIAssistant/Status", requests[2].Path);
            }
        }

        [Fact]
        public void TurnsErrorRepliesIntoTheirExceptions()
        {
            using (var backEnd = new TestBackEnd())
            {
                // A 400 reply carries the text for the FunctionalException in its Message field.
                backEnd.Reply("UpdateUser", "{\"Message\":\"The name is taken\"}", 400);
                backEnd.Reply("DeleteUser", "{}", 401);
                // The session and tenant delegates are null here. The calls below only check how
                // errors are turned into exceptions.
                var connector = new Connector(new ServerConfig(backEnd.ApiUrl, "WebSite", "WebSite"), null, null);

                var functional = Assert.Throws<FunctionalException>(() => connector.Post("UpdateUser", new { Name = "Ann" }));
                Assert.Equal("The name is taken", functional.Message);
                Assert.Throws<NotAuthorizedException>(() => connector.Delete("DeleteUser", new { userId = Guid.Empty }));
                // An operation with no reply registered ends in ObjectNotFoundException.
                Assert.Throws<ObjectNotFoundException>(() => connector.Get<string>("NoSuchOperation"));
            }
        }
    }
}
