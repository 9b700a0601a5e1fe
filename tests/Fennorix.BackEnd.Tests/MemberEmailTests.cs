using System;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BackEnd.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common;
using Welsato.Common.Forms;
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

            // The selector's row shows the member's name, description and e-mail.
            var row = new SecurityMemberListViewItem(Assert.Single(found.SecurityMember));
            Assert.Equal("administrator@localhost", row.SubItems[2].Text);
        }
    }
}
