using System;
using Fennorix.Common.Security;
using Qframework.Common;
using Xunit;

namespace Fennorix.Tests.Base
{
    public class TokenTests
    {
        /// <summary>
        /// Runs ahead of real time by Shift, so expiry can be tested without waiting.
        /// </summary>
        private class ShiftedClock : TimestampFactory
        {
            public TimeSpan Shift;
            public override DateTime UTCNow => DateTime.UtcNow + Shift;
        }

        /// <summary>
        /// Issuing and reading tokens depend on the process-wide configuration, so it is loaded
        /// before any test runs.
        /// </summary>
        public TokenTests()
        {
            TestSystemConfiguration.EnsureInitialized();
        }

        private static GuestToken NewGuest(TwoFactorAuthenticationClaim claim) => new GuestToken
        {
            Email = "guest@example.org",
            TenantId = Guid.NewGuid(),
            FlowId = Guid.NewGuid(),
            FlowStepId = Guid.NewGuid(),
            FlowStepToId = Guid.NewGuid(),
            Scope = "respond",
            TwoFactorAuthentication = claim
        };

        [Fact]
        public void GuestTokenIssuedIsReadBackWithItsClaims()
        {
            GuestToken issued = NewGuest(new TwoFactorAuthenticationClaim(7));

            var read = new GuestToken(issued.GetJwt());

            Assert.Equal(issued.Email, read.Email);
            Assert.Equal(issued.TenantId, read.TenantId);
            Assert.Equal(issued.FlowStepToId, read.FlowStepToId);
            // A claim built from a counter reads back as a code that was sent but not yet
            // completed. The token therefore still requires 2FA and is not yet valid for its
            // scope.
            Assert.True(read.TwoFactorAuthentication.CodeSent);
            Assert.Equal(7, read.TwoFactorAuthentication.Counter);
            Assert.True(read.Is2FARequired());
            Assert.False(read.IsValidForScope("respond"));
        }

        [Fact]
        public void CompletedGuestTokenIsValidOnlyForItsScope()
        {
            var read = new GuestToken(NewGuest(new TwoFactorAuthenticationClaim(true)).GetJwt());

            Assert.True(read.IsValidForScope("respond"));
            // The scope comparison is case-sensitive.
            Assert.False(read.IsValidForScope("Respond"));
        }

        [Fact]
        public void ExpiredTokenIsRefused()
        {
            GuestToken issued = NewGuest(null);
            // Expiry is 10 minutes out, and the clock below is 20 minutes ahead, so reading
            // happens 10 minutes after expiry.
            issued.ValidTo = DateTime.UtcNow.AddMinutes(10);
            string jwt = issued.GetJwt();
            // TimestampFactory.Instance is process-wide. The finally block restores it so later
            // tests see real time again.
            TimestampFactory previous = TimestampFactory.Instance;
            TimestampFactory.Instance = new ShiftedClock { Shift = TimeSpan.FromMinutes(20) };
            try
            {
                Assert.Throws<ExpiredTokenException>(() => new GuestToken(jwt));
            }
            finally
            {
                TimestampFactory.Instance = previous;
            }
        }

        [Fact]
        public void TamperedOrMalformedTokenIsRefused()
        {
            string jwt = NewGuest(null).GetJwt();
            string[] parts = jwt.Split('.');
            string otherPayload = NewGuest(null).GetJwt().Split('.')[1];

            // This keeps one token's header and signature around another token's payload. It is
            // well formed, so it is refused as invalid rather than malformed.
            Assert.Throws<InvalidTokenException>(() => new GuestToken(parts[0] + "." + otherPayload + "." + parts[2]));
            Assert.Throws<MalformedTokenException>(() => new GuestToken("not-a-token"));
        }

        [Fact]
        public void FormTokenCarriesTenantUserAndFormScope()
        {
            var issued = new QformToken { TenantId = Guid.NewGuid(), UserId = Guid.NewGuid() };

            var read = new QformToken(issued.GetJwt());

            Assert.Equal(issued.TenantId, read.TenantId);
            Assert.Equal(issued.UserId, read.UserId);
            Assert.Equal(JwtConstants.ApiTokenScopes.QFormApiScope, read.Scope);
        }

        [Fact]
        public void TwoFactorClaimRoundTripsAndRejectsUnknownState()
        {
            Assert.Equal(5, TwoFactorAuthenticationClaim.Deserialize(new TwoFactorAuthenticationClaim(5).Serialize()).Counter);
            // "c" reads as completed and empty text as no claim. "x" and "r" alone are refused.
            Assert.True(TwoFactorAuthenticationClaim.Deserialize("c").Completed);
            Assert.Null(TwoFactorAuthenticationClaim.Deserialize(""));
            Assert.Throws<MalformedTokenException>(() => TwoFactorAuthenticationClaim.Deserialize("x"));
            Assert.Throws<MalformedTokenException>(() => TwoFactorAuthenticationClaim.Deserialize("r"));
        }
    }
}
