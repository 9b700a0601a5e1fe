using System;
using System.IO;
using System.Net;
using System.Net.Http;
using Fennorix.Common.Security;
using Qframework.Common;
using Qframework.Common.Configuration;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    public class TaskAngularTests
    {
        /// <summary>
        /// The clock is shifted one hour back and is installed only while the token is built.
        /// </summary>
        private class PastClock : TimestampFactory
        {
            public override DateTime UTCNow => DateTime.UtcNow.AddHours(-1);
        }

        [Fact]
        public void GuestTaskFormRefusesAnExpiredToken()
        {
            string url = BackendApi.Url;
            // Loads the backend's system configuration file, found relative to the test output
            // folder, before a token is built.
            SystemConfiguration.Instance.Initialize(new SystemConfigurationFileAccessor(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../016_FennorixBackendAPI/bin/SystemConfiguration.config"))));
            TimestampFactory clock = TimestampFactory.Instance;
            TimestampFactory.Instance = new PastClock();
            string token;
            try
            {
                // ValidTo is 50 minutes before real now. That is 10 minutes after the PastClock
                // time (now minus 60 minutes) under which the token is built.
                token = new GuestToken { Email = "guest@example.org", TenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001"), FlowId = Guid.NewGuid(), FlowStepId = Guid.NewGuid(), FlowStepToId = Guid.NewGuid(), Scope = "respond", ValidTo = DateTime.UtcNow.AddMinutes(-50) }.GetJwt();
            }
            finally
            {
                // The clock is restored in finally so a throwing GetJwt does not leave the shared
                // clock shifted for other tests.
                TimestampFactory.Instance = clock;
            }

            using (var client = new HttpClient())
            {
                HttpResponseMessage response = client.GetAsync(url + "/TaskAngular/GetGuestTaskRenderInfo?token=" + Uri.EscapeDataString(token)).Result;
                // Checked against the real time, the token has expired, so 401 is expected.
                Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            }
        }
    }
}
