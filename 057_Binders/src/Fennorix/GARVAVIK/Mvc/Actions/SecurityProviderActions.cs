using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.GARVAVIK.Mvc.Models.LDAP;
using Fennorix.Mvc.Actions;
using Newtonsoft.Json.Linq;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's organization operations by name through the session manager's connector:
    /// the security providers, and their directories explored with their stored settings.
    /// </summary>
    public class SecurityProviderActions : WebActions
    {
        public SecurityProviderActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        private Qframework.Client.Connector Connector => SessionManager.Connector;

        public Task<List<SecurityProviderModel>> GetSecurityProviders() => Connector.GetAsync<List<SecurityProviderModel>>("GetSecurityProviders", null);

        public Task<SecurityProviderModel> GetSecurityProvider(Guid securityProviderId) => Connector.GetAsync<SecurityProviderModel>("GetSecurityProvider", new { securityProviderId });

        public Task<List<SecurityProviderModel>> Delete(List<SecurityProviderModel> securityProviders) => Connector.PutAsync<List<SecurityProviderModel>>("DeleteSecurityProviders", securityProviders);

        /// <summary>
        /// Only the ids are sent. Disable does the same.
        /// </summary>
        public Task<List<SecurityProviderModel>> Enable(List<SecurityProviderModel> items) => Connector.PutAsync<List<SecurityProviderModel>>("EnableSecurityProviders", items.Select(item => item.SecurityProviderId).ToList());

        public Task<List<SecurityProviderModel>> Disable(List<SecurityProviderModel> items) => Connector.PutAsync<List<SecurityProviderModel>>("DisableSecurityProviders", items.Select(item => item.SecurityProviderId).ToList());

        /// <summary>
        /// Makes the provider the tenant's default one.
        /// </summary>
        public Task<SecurityProviderModel> UpdateDefaultSecurityProvider(SecurityProviderModel securityProvider)
        {
            // This sets IsDefault on the caller's own model as well as on the one sent.
            securityProvider.IsDefault = true;
            return Connector.PutAsync<SecurityProviderModel>("UpdateDefaultSecurityProvider", securityProvider);
        }

        public async Task<Guid> SaveSecurityProviderConfiguration(SecurityProviderModel securityProvider) =>
            (await Connector.PostAsync<SecurityProviderModel>("UpdateSecurityProvider", securityProvider)).SecurityProviderId;

        public Task TestSecurityProvider(SecurityProviderModel securityProvider, string userName, string password, CancellationToken cancellationToken) =>
            Connector.PutAsync("TestSecurityProvider", new SecurityProviderTestRequest
            {
                ServiceType = securityProvider.ServiceType,
                Fqdn = securityProvider.Fqdn,
                NetBiosName = securityProvider.NetBiosName,
                ProviderAdditionalInfo = DirectoryServicePropertiesModel.ToXml(securityProvider.AdditionalInfo),
                ClientId = securityProvider.ClientId,
                AuthorityAudience = securityProvider.AuthorityAudience,
                DirectoryId = securityProvider.DirectoryId,
                UserName = userName,
                Password = password == null ? null : Encoding.UTF8.GetBytes(password)
            });

        /// <summary>
        /// This call is synchronous, unlike most calls here. The returned node is typed as an
        /// LdapItemModel.
        /// </summary>
        public LdapItemModel GetLdapRootNode(SecurityProviderModel securityProvider) =>
            Connector.Put<OrganizationNodeModel>("GetLdapRootNode", new LdapNodeRequest { SecurityProviderId = securityProvider.SecurityProviderId });

        /// <summary>
        /// The units (the entries with sub-units) and groups under the unit.
        /// </summary>
        public List<LdapItemModel> GetLdapNodeChildren(SecurityProviderModel securityProvider, string ouPath) =>
            Connector.Put<List<JObject>>("GetLdapNodeChildren", new LdapNodeRequest { SecurityProviderId = securityProvider.SecurityProviderId, Path = ouPath })
                .Select(item => item["SubNodes"] != null ? (LdapItemModel)item.ToObject<OrganizationNodeModel>() : item.ToObject<GroupModel>()).ToList();

        public object GetLdapNodeUsers(SecurityProviderModel securityProvider, string path, bool isGroup, bool searchRecursive, bool retrieveOnlyMailUsers) =>
            Connector.Put<object>("GetLdapNodeUsers", new LdapNodeRequest { SecurityProviderId = securityProvider.SecurityProviderId, Path = path, IsGroup = isGroup, SearchRecursive = searchRecursive, RetrieveOnlyMailUsers = retrieveOnlyMailUsers });
    }
}
