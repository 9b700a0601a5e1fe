using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.DataLayer;
using Fennorix.Export.Messages.Organization;
using Qframework.BackEnd.Messages;
using Qframework.BackEnd.Messages.Security;
using Qframework.BusinessLayer.Messages.Provider;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// The organization operations, as a client reaches them through the host, on a fresh database.
    /// </summary>
    [Collection("Host")]
    public class HostOrganizationTests
    {
        /// <summary>
        /// A role of the seed data, used both as a default user role and as a tool role in the
        /// tests below.
        /// </summary>
        private static readonly Guid UsersRoleId = new Guid("8f1c2d3e-0000-4000-8000-000000000005");
        private readonly IActionDispatcher dispatcher;
        private readonly Guid sessionId;
        // Login names are unique in a tenant, so each run names its users apart from earlier runs'.
        private readonly string run = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// xUnit builds a new instance for each test, so every test logs on with its own session.
        /// </summary>
        public HostOrganizationTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
            sessionId = dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = "FennorixGARVAVIK",
                CultureName = "en-US",
                UICultureName = "en-US"
            }).SessionId;
        }

        /// <summary>
        /// Every request goes out under this instance's session, so callers never set one.
        /// </summary>
        private T Run<T>(string operation, BaseRequestWithSession req)
        {
            req.SessionId = sessionId;
            return dispatcher.ExecuteSync<T>(operation, req);
        }

        /// <summary>
        /// Nodes are always created directly under the root node.
        /// </summary>
        private Guid NewNode(string name)
        {
            return Run<OrganizationNodeRequestResponse>("CreateNewOrganizationNode",
                new NewOrganizationNodeRequest(OrganizationNodeRequest.RootNodeId, name, null, false)).NodeId;
        }

        private Guid NewUser(Guid nodeId, string name)
        {
            return Run<UserRequestResponse>("CreateNewUser", new NewUserRequest(nodeId, name, null)).UserId;
        }

        /// <summary>
        /// Names come back in the order the operation lists them, which the tests compare exactly.
        /// </summary>
        private List<string> Members(Guid nodeId)
        {
            return Run<SecurityMemberMessage>("GetOrganizationNodeMembers", new OrganizationNodeRequestResponse(nodeId))
                .SecurityMember.Select(member => member.Name).ToList();
        }

        [Fact]
        public void NodeGroupAndUsersAreListedMovedAndDeleted()
        {
            Guid node = NewNode("Sales");
            // The administrators' role may do every operation on the root node, so on this one too.
            Assert.Contains("Delete", Run<List<string>>("GetOrganizationNodeUserSecurityDescriptor", new GenericSecurityItemRequest<Guid> { Item = node }));
            Guid group = Run<GroupRequestResponse>("CreateNewGroup", new NewGroupRequest(node, "Sellers", null)).GroupId;
            Guid ann = NewUser(node, "ann" + run);
            Guid bob = NewUser(node, "bob" + run);

            OrganizationNodeRequestResponse root = Run<OrganizationNodeRequestResponse>("GetOrganizationNodeChildren",
                new OrganizationNodeChildrenRequest(OrganizationNodeRequest.RootNodeId, null, false));
            Assert.Contains(root.SubNodes, subNode => subNode.NodeId == node && subNode.Name == "Sales");
            // The group is listed before the users; ann comes before bob because both share the
            // same run suffix.
            Assert.Equal(new[] { "Sellers", "ann" + run, "bob" + run }, Members(node));

            GroupRequestResponse sellers = Run<GroupRequestResponse>("GetGroup", new GroupRequestResponse(group));
            // The list replaces the group's members, so ann is dropped rather than bob added.
            sellers.Members = new List<Guid> { bob };
            Run<GroupRequestResponse>("UpdateGroup", sellers);
            Assert.Equal(new[] { "bob" + run }, Run<List<SimpleUserMessage>>("GetUsersInGroup", new GroupUsersRequest { GroupId = group }).Select(user => user.LoginName));

            // The move is expressed as a NewUserRequest built from the user's id and his target
            // node.
            Run<UserRequestResponse>("MoveUser", new NewUserRequest(new UserRequestResponse { UserId = ann, NodeId = OrganizationNodeRequest.RootNodeId }));
            Assert.Equal(OrganizationNodeRequest.RootNodeId, Run<UserRequestResponse>("GetUser", new UserRequestResponse { UserId = ann }).NodeId);
            // A moved user is no longer a member of his old node, but the group stays.
            Assert.Equal(new[] { "Sellers", "bob" + run }, Members(node));

            // A node that still holds members, and the root node, are not deleted.
            Assert.Throws<FunctionalException>(() => Run<VoidResponse>("DeleteOrganizationNode", new DeleteOrganizationNodeRequest { NodeId = node }));
            Assert.Throws<FunctionalException>(() => Run<VoidResponse>("DeleteOrganizationNode", new DeleteOrganizationNodeRequest { NodeId = OrganizationNodeRequest.RootNodeId }));

            // The group and the last user go first, since a node with members is refused deletion.
            Run<VoidResponse>("DeleteGroup", new GroupRequestResponse(group));
            Run<VoidResponse>("DeleteUser", new UserRequestResponse { UserId = bob });
            Run<VoidResponse>("DeleteOrganizationNode", new DeleteOrganizationNodeRequest { NodeId = node });
            // Reading a deleted node is a technical error, not an empty reply.
            Assert.Throws<TechnicalException>(() => Run<OrganizationNodeRequestResponse>("GetOrganizationNode", new OrganizationNodeRequestResponse(node)));
            // A deleted user can still be read, only disabled.
            Assert.False(Run<UserRequestResponse>("GetUser", new UserRequestResponse { UserId = bob }).Enabled);
        }

        [Fact]
        public void ToolRoleGivenToAUserIsInHisSecurityDescriptor()
        {
            Guid carl = NewUser(OrganizationNodeRequest.RootNodeId, "carl" + run);
            var descriptorRequest = new GenericSecurityItemRequest<string> { Item = "BPA", UserId = carl };
            // Before his roles are set, the user has no operation on the tool.
            Assert.Empty(Run<List<string>>("GetToolUserSecurityDescriptor", descriptorRequest));

            // The role is first given AccessTool on the tool "BPA"; only then does handing it to
            // the user show up in his descriptor.
            var roles = new SecurityRoleMessage();
            SecurityRoleMessage.RoleRow role = roles.Role.NewRoleRow();
            role.RoleId = UsersRoleId.ToString();
            roles.Role.AddRoleRow(role);
            SecurityRoleMessage.SecurityOperationsRow operation = roles.SecurityOperations.NewSecurityOperationsRow();
            operation.RoleId = UsersRoleId.ToString();
            operation.Operation = "AccessTool";
            roles.SecurityOperations.AddSecurityOperationsRow(operation);
            Run<VoidResponse>("UpdateToolSecurityRoles", new SecurityToolOperationRequest("BPA", roles));

            UserRequestResponse user = Run<UserRequestResponse>("GetUser", new UserRequestResponse { UserId = carl });
            // The same message carries the role to the user, so its RoleId must match the one
            // registered on the tool.
            user.SecurityRoles = roles;
            Run<UserRequestResponse>("UpdateUser", user);
            Assert.Equal(new[] { "AccessTool" }, Run<List<string>>("GetToolUserSecurityDescriptor", descriptorRequest));
        }

        [Fact]
        public void AUserTheDirectorySynchronizationImportsGetsTheDefaultUserRoles()
        {
            // Default user roles are written straight through the data adapter, with no operation
            // for them here.
            var references = DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(new Guid("8f1c2d3e-0000-4000-8000-000000000001"));
            using (var context = new DataAccessContext())
                references.UpdateDefaultUserRoles(new List<Guid> { UsersRoleId }, context);
            try
            {
                var directory = new OrganizationNodeMessage();
                directory.Users.Add(new UserMessage { Name = "Dana", LoginName = "dana" + run, Enabled = true });
                // The import brings in a new user, and such users get the default roles that are
                // set at that time.
                Run<List<string>>("ImportOrganizationNode", new GarvavikSynchRequestResponse { NodeId = OrganizationNodeRequest.RootNodeId, Data = new OrganizationModelMessage { Node = directory } });

                UserRequestResponse dana = Run<UserRequestResponse>("GetUserByLogon", new UserByLogonRequest { LoginName = "dana" + run });
                Assert.Equal(new[] { UsersRoleId.ToString() }, dana.SecurityRoles.Role.Cast<SecurityRoleMessage.RoleRow>().Select(role => role.RoleId));
            }
            finally
            {
                // Clears the default roles even when an assertion fails, so users the other tests
                // create do not get the role.
                using (var context = new DataAccessContext())
                    references.UpdateDefaultUserRoles(new List<Guid>(), context);
            }
        }

        [Fact]
        public void AnEmptyNameIsRefused()
        {
            // A name of only whitespace counts as empty.
            FunctionalException refused = Assert.Throws<FunctionalException>(() => NewNode(" "));
            Assert.Equal("Member name is required", refused.Message);
        }

        [Fact]
        public void TheProfileKeepsWhatIsStored()
        {
            var update = new ProfileRequestResponse();
            update.PropertyValues["Theme"] = "dark";
            Run<VoidResponse>("UpdateProfileData", update);
            var read = new ProfileRequest();
            // "Unknown" was never stored, so the reply leaves it out instead of returning it with
            // no value.
            read.Properties.AddRange(new[] { "Theme", "Unknown" });
            Assert.Equal(new Dictionary<string, string> { { "Theme", "dark" } }, Run<ProfileRequestResponse>("GetProfileData", read).PropertyValues);
        }

        [Fact]
        public void ASystemParameterIsRead()
        {
            // Read as a string; "30" is the value the seed database holds.
            Assert.Equal("30", Run<string>("GetSystemParameter", new GenericItemRequest<string> { Item = "SessionLeaseTime" }));
        }
    }
}
