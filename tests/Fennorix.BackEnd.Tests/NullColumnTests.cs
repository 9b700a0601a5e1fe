using System;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.DataLayer;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// Values stored empty, as the pages that list them read them.
    /// </summary>
    [Collection("Host")]
    public class NullColumnTests
    {
        private readonly IActionDispatcher dispatcher;

        public NullColumnTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
        }

        /// <summary>
        /// Roles are read as the "FennorixGARVAVIK" tool and packages as "BPA", so each test logs
        /// on for the tool it needs.
        /// </summary>
        private Guid Session(string tool)
        {
            return dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = tool,
                CultureName = "en-US",
                UICultureName = "en-US"
            }).SessionId;
        }

        [Fact]
        public void ARoleWithoutADescriptionIsListedWithAnEmptyOne()
        {
            // Stored as a new tenant's Administrators role is, with no description.
            var stored = new SecurityRole(Guid.NewGuid()) { Name = "Auditors " + Guid.NewGuid().ToString("N"), IsEnabled = true };
            // The role's name is made unique by a Guid, so Single finds only this run's role. It
            // is written straight through the data adapter, so no operation fills in a
            // description.
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(new Guid("8f1c2d3e-0000-4000-8000-000000000001")).Create(stored, context);
            }

            var roles = dispatcher.ExecuteSync<SecurityRoleMessage>("GetSecurityRoles", new SecurityRoleListRequest { SessionId = Session("FennorixGARVAVIK") });
            // A description stored as nothing is listed as an empty string, not null.
            Assert.Equal("", roles.Role.Single(role => role.Name == stored.Name).Description);
        }

        [Fact]
        public void ADataDomainWithoutLengthOrLimitsIsReadInTheTreeWithZeros()
        {
            Guid sessionId = Session("BPA");
            // The template is created inside a new container, so the tree below holds exactly one
            // item.
            var container = dispatcher.ExecuteSync<PackageRequestResponse>("CreateNewPackage", new NewPackageRequest { ContainerId = NewPackageRequest.RootPackageId, Name = "Domains", SessionId = sessionId });
            var template = dispatcher.ExecuteSync<PackageRequestResponse>("CreateNewPackage", new NewTemplateRequest { ContainerId = container.PackageId, Name = "Domains template", SessionId = sessionId });
            // Content is only accepted by check-in on a package that is checked out.
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckOutPackage", new SimplePackageRequestResponse(template.PackageId) { SessionId = sessionId });
            var content = new PackageRequestResponse(template.PackageId) { DataDomains = new DataDomainMessage(), Comment = "domain", SessionId = sessionId };
            // The row leaves the length and limits null.
            content.DataDomains.Tables[0].Rows.Add(Guid.NewGuid().ToString(), "System.String", "TextBox", null, null, null, null, false, null, null, "Text", null);
            dispatcher.ExecuteSync<SimplePackageRequestResponse>("CheckInPackage", content);

            var tree = dispatcher.ExecuteSync<PackageRequestResponse>("GetPackageTree", new SimplePackageRequestResponse(container.PackageId) { SessionId = sessionId });
            DataDomainMessage.DataDomainRow domain = tree.SubItems.Single().DataDomains.DataDomain.Single();
            // Length and limits stored as null are read in the tree as zero.
            Assert.Equal(new[] { 0m, 0m, 0m }, new[] { domain.MaxLength, domain.MinValue, domain.MaxValue });
        }
    }
}
