using System;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BackEnd.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// The e-mail column of the Welsato security member selector, from the host's GetSecurityMembers.
    /// </summary>
    [Collection("Host")]
    public class MemberEmailTests
    {
        private readonly IActionDispatcher dispatcher;

        public MemberEmailTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
        }

        [Fact]
        public void TheSelectorsRowOfAUserCarriesHisEmail()
        {
            Guid session = dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = "BPA"
            }).SessionId;

            SecurityMemberMessage found = dispatcher.ExecuteSync<SecurityMemberMessage>("GetSecurityMembers", new SecurityMembersListRequest
            {
                FilterName = "Administrator",
                FilterOperator = ListFilterOperator.Equal,
                MemberType = SecurityMemberType.User,
                IsMemberTypeExclusive = true,
                SessionId = session
            });

            Assert.Equal("administrator@localhost", Assert.Single(found.SecurityMember).Email);
        }
    }
}
