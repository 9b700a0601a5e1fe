using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    public class EventHubTests
    {
        /// <summary>
        /// A data item added to a checked-out template's working copy is posted to the event hub of the
        /// Backend API's configuration (EventHubUrl), where the hub stand-in listens.
        /// </summary>
        [Fact]
        public void ADataItemAddedToTheWorkingCopyReachesTheEventHub()
        {
            var listener = new HttpListener();
            // This port has to match the EventHubUrl in the Backend API's configuration. Start
            // throws if something else already holds it.
            listener.Prefixes.Add("http://127.0.0.1:7780/");
            listener.Start();
            try
            {
                // The wait for a request begins before the template is made, so the post is
                // awaited from the start.
                Task<HttpListenerContext> posted = listener.GetContextAsync();
                var site = BackendApi.Config("FennorixBPMWeb", "WebSite");
                var session = new SessionManager().LoginAsync(site, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
                var designer = new Connector(site, () => session.SessionId, () => session.TenantId);
                Guid template = (Guid)designer.Post<JObject>("CreateNewTemplate", new { ContainerId = new Guid("e4e28a10-960c-4078-bec7-6f9a3f93e940"), Name = "Hub " + Guid.NewGuid().ToString("N") })["PackageId"];
                designer.Post<JObject>("CheckOutPackage", new { PackageId = template });

                new Connector(BackendApi.Config("FennorixBPMWeb", "Forms"), () => session.SessionId, () => session.TenantId)
                    .Post("CreateTemplateData", new { PackageId = template, Id = Guid.NewGuid(), Name = "Customer" });

                // Twenty seconds bounds the wait, so a post that never comes fails the test
                // instead of hanging it.
                Assert.True(posted.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal("/PackageItemsUpdated", posted.Result.Request.Url.AbsolutePath);
                using (var reader = new StreamReader(posted.Result.Request.InputStream))
                    Assert.Equal(template, (Guid)JObject.Parse(reader.ReadToEnd())["PackageId"]);
                // Answering 204 and closing lets the Backend API's call to the hub complete.
                posted.Result.Response.StatusCode = (int)HttpStatusCode.NoContent;
                posted.Result.Response.Close();
            }
            finally
            {
                // Stopping the listener in finally frees the port for the next run even when an
                // assertion fails.
                listener.Stop();
            }
        }
    }
}
