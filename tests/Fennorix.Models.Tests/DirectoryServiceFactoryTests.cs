/*
 * Checks that DirectoryServiceFactory picks the directory service class from a provider row's
 * ServiceType, that only some services can act as tree browsers, and how a native domain answers
 * for local accounts. Rows come from Provider, which fills a fresh SecurityProviderMessage with
 * fixed FQDN and NetBIOS values.
 */
using System;
using Fennorix.BusinessLayer.DirectoryServices;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Common;
using Xunit;

namespace Fennorix.Models.Tests
{
    public class DirectoryServiceFactoryTests
    {
        /// <summary>
        /// Each call builds a separate message. The row is added to its table before being
        /// returned, and AdditionalInfo defaults to an empty string.
        /// </summary>
        private static SecurityProviderMessage.SecurityProviderRow Provider(DirectoryServicesType type, string additionalInfo = "")
        {
            var message = new SecurityProviderMessage();
            SecurityProviderMessage.SecurityProviderRow row = message.SecurityProvider.NewSecurityProviderRow();
            row.ServiceType = type.ToString();
            row.FQDN = "directory.example.test";
            row.NetBiosName = "EXAMPLE";
            row.AdditionalInfo = additionalInfo;
            message.SecurityProvider.AddSecurityProviderRow(row);
            return row;
        }

        [Fact]
        public void TheFactoryCreatesTheDirectoryServiceOfTheProvidersType()
        {
            // Active Directory is given its additional info as XML.
            Assert.IsType<ActiveDirectory>(DirectoryServiceFactory.GetService(Provider(DirectoryServicesType.ActiveDirectory, "<Directory><uScpFirstBind>true</uScpFirstBind></Directory>")));
            Assert.IsType<Ldap>(DirectoryServiceFactory.GetService(Provider(DirectoryServicesType.Ldap)));
            Assert.IsType<FennorixAuth>(DirectoryServiceFactory.GetService(Provider(DirectoryServicesType.FennorixAuth)));
            Assert.IsType<NTDomain>(DirectoryServiceFactory.GetService(Provider(DirectoryServicesType.NTDomain)));
            // Any type without its own service is taken as a native domain.
            Assert.IsType<NTDomain>(DirectoryServiceFactory.GetService(Provider(DirectoryServicesType.Local)));
            // An Azure provider is given a ClientId and an AuthorityAudience before the factory is
            // asked for it.
            SecurityProviderMessage.SecurityProviderRow cloud = Provider(DirectoryServicesType.AzureActiveDirectory);
            cloud.ClientId = Guid.NewGuid();
            cloud.AuthorityAudience = "AzureAdMyOrg";
            Assert.IsType<AzureActiveDirectory>(DirectoryServiceFactory.GetService(cloud));
        }

        [Fact]
        public void OnlyDirectoriesWithATreeCanBeBrowsed()
        {
            Assert.IsType<ActiveDirectory>(DirectoryServiceFactory.GetTreeBrowser(Provider(DirectoryServicesType.ActiveDirectory)));
            Assert.IsType<Ldap>(DirectoryServiceFactory.GetTreeBrowser(Provider(DirectoryServicesType.Ldap)));
            Assert.Equal("LDAP://directory.example.test", DirectoryServiceFactory.GetTreeBrowser(Provider(DirectoryServicesType.Ldap)).GetBasePath());
            Assert.Throws<NotSupportedException>(() => DirectoryServiceFactory.GetTreeBrowser(Provider(DirectoryServicesType.NTDomain)));
        }

        [Fact]
        public void ANativeDomainKnowsTheAccountsOfThisMachine()
        {
            // This overload takes the type and the NetBIOS name directly, with nulls for the other
            // two values.
            var domain = DirectoryServiceFactory.GetService(DirectoryServicesType.NTDomain, null, "EXAMPLE", null);

            // The account running the test must exist on this machine.
            Assert.True(domain.ExistsUser(Environment.UserName));
            Assert.False(domain.ExistsUser("EXAMPLE\\no-such-user-7f3a"));
            string localLogon;
            Assert.False(domain.LogOnUser("no-such-user-7f3a", "secret", out localLogon));
            // Even a failed logon gives back the name qualified with the NetBIOS domain.
            Assert.Equal("EXAMPLE\\no-such-user-7f3a", localLogon);
        }
    }
}
