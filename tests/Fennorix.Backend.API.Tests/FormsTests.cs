using System;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    public class FormsTests
    {
        [Fact]
        public void TheFormDesignerMayNotEditAPackageThatIsNotCheckedOut()
        {
            var config = BackendApi.Config("FennorixBPMWeb", "Forms");
            var session = new SessionManager().LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);

            // Nothing here checks out the root package, so the check throws with the message
            // below.
            var refused = Assert.Throws<FunctionalException>(() => connector.Get<object>("ValidatePackageIsCheckedOutAndEditable", new { packageId = new Guid("e4e28a10-960c-4078-bec7-6f9a3f93e940") }));
            Assert.Equal("Operation not allowed. Package must be checked out.", refused.Message);
        }
    }
}
