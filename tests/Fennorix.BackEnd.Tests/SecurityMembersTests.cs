using System;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Organization;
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
    /// GetSecurityMembers as the Welsato dialogs' BackendActions calls it on the host: the security
    /// member selector's search for a typed name, and the e-mail column of its rows.
    /// </summary>
    [Collection("Host")]
    public class SecurityMembersTests
    {
        private readonly IActionDispatcher dispatcher;

        public SecurityMembersTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
        }

        [Fact]
        public void TheUsersAndGroupsWhoseNameHoldsTheTypedNameAreFound()
        {
            Guid session = NewSession();
            // An 8-character slice of a fresh Guid keeps each run's user and group apart from
            // those of earlier runs in the shared store, e.g. "sel3f9a1c2e".
            string name = "sel" + Guid.NewGuid().ToString("N").Substring(0, 8);
            dispatcher.ExecuteSync<UserRequestResponse>("CreateNewUser", new NewUserRequest(OrganizationNodeRequest.RootNodeId, name + ".user", null) { SessionId = session });
            dispatcher.ExecuteSync<GroupRequestResponse>("CreateNewGroup", new NewGroupRequest(OrganizationNodeRequest.RootNodeId, name + " group", null) { SessionId = session });

            // Because the suffix is unique, a Contains search on it matches exactly the user
            // "<name>.user" and the group "<name> group" made above.
            SecurityMemberMessage found = dispatcher.ExecuteSync<SecurityMemberMessage>("GetSecurityMembers", new SecurityMembersListRequest
            {
                FilterName = name,
                FilterOperator = ListFilterOperator.Contains,
                SessionId = session
            });

            // Neither was given a description, which the selector's rows read as empty.
            Assert.Equal(new[] { name + " group:True:", name + ".user:False:" },
                found.SecurityMember.Select(member => member.Name + ":" + member.IsGroup + ":" + member.Description).OrderBy(member => member));
        }

        [Fact]
        public void TheSelectorsRowOfAUserCarriesHisEmail()
        {
            // The Equal operator and the exclusive user type together narrow the answer to the one
            // row that Assert.Single requires.
            SecurityMemberMessage found = dispatcher.ExecuteSync<SecurityMemberMessage>("GetSecurityMembers", new SecurityMembersListRequest
            {
                FilterName = "Administrator",
                FilterOperator = ListFilterOperator.Equal,
                MemberType = SecurityMemberType.User,
                IsMemberTypeExclusive = true,
                SessionId = NewSession()
            });

            // The selector's row shows the member's name, description and e-mail.
            var row = new SecurityMemberListViewItem(Assert.Single(found.SecurityMember));
            // Sub-item 0 is the row's own text (the name) and sub-item 1 the description, so index
            // 2 is the e-mail column.
            Assert.Equal("administrator@localhost", row.SubItems[2].Text);
        }

        [Fact]
        public void TheEmptySearchListsAGroupWithAnEmptyEmail()
        {
            Guid session = NewSession();
            string name = "sel" + Guid.NewGuid().ToString("N").Substring(0, 8) + " group";
            dispatcher.ExecuteSync<GroupRequestResponse>("CreateNewGroup", new NewGroupRequest(OrganizationNodeRequest.RootNodeId, name, null) { SessionId = session });

            // The selector's request for an empty search box lists every member, each as its row.
            var rows = dispatcher.ExecuteSync<SecurityMemberMessage>("GetSecurityMembers", new SecurityMembersListRequest { SessionId = session })
                .SecurityMember.Select(member => new SecurityMemberListViewItem(member)).ToList();
            // Assert.Single fails if the name appears twice, which is why the group's name carries
            // a fresh suffix. A group has no e-mail, so its column reads "".
            Assert.Equal("", Assert.Single(rows, row => row.Text == name).SubItems[2].Text);
        }

        /// <summary>
        /// Each call logs on anew, so no test depends on another's session.
        /// </summary>
        private Guid NewSession()
        {
            return dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = "BPA"
            }).SessionId;
        }
    }
}
