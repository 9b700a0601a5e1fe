/*
 * Reads, stores, enables, deletes and tests the tenant's security providers, and browses the
 * directory that a stored provider points to. Stored providers come from the security provider
 * data adapter and become models through ToModel, which also marks the tenant's default.
 * GetSecurityProvider looks a provider up in that full list, and every write returns state read
 * back from storage through it. A test builds its directory service from the request's own
 * settings, while browsing builds a tree browser from the stored provider's row; both go through
 * DirectoryServiceFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.DirectoryServices;
using Fennorix.BusinessLayer.DirectoryServices.Interfaces;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.BusinessLayer.Security;
using Fennorix.Export.Messages.Organization;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The directories the session's tenant's users log on against, reached through the directory
    /// services.
    /// </summary>
    public class SecurityProviderAction : BaseActionWithSession
    {
        public SecurityProviderAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            // Fills the user and tenant into the pipeline variables from the session id before the
            // base initialization runs, so they are in place when the action starts working.
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        public SecurityProviderMessage GetSecurityProviders(VoidRequest req)
        {
            var message = new SecurityProviderMessage();
            using (var context = new DataAccessContext())
            {
                // Each stored provider becomes one row of the message's SecurityProvider table,
                // carrying only the id, name, state, type, FQDN, NetBIOS name and additional info;
                // a null AdditionalInfo becomes an empty string.
                foreach (SecurityProvider provider in DataAdapterFactory.Instance.GetSecurityProviderDataAdapter(TenantId).GetProviders(context))
                {
                    SecurityProviderMessage.SecurityProviderRow row = message.SecurityProvider.NewSecurityProviderRow();
                    row.SecurityProviderId = provider.Id.ToString();
                    row.Name = provider.Name;
                    row.IsEnabled = provider.Enabled;
                    row.ServiceType = provider.DirectoryType;
                    row.FQDN = provider.Fqdn;
                    row.NetBiosName = provider.NetBiosName;
                    row.AdditionalInfo = provider.AdditionalInfo ?? string.Empty;
                    message.SecurityProvider.AddSecurityProviderRow(row);
                }
            }
            return message;
        }

        /// <summary>
        /// Logs the request's user on to the directory it describes (the password is UTF-8); a
        /// refused logon is refused with the product's message.
        /// </summary>
        public void TestSecurityProvider(SecurityProviderTestRequest req)
        {
            XmlNode additionalInfo = null;
            // A null or empty additional-info string leaves additionalInfo null. Otherwise the
            // document element of the XML is passed, and malformed XML throws from LoadXml before
            // any directory is contacted.
            if (!string.IsNullOrEmpty(req.ProviderAdditionalInfo))
            {
                var document = new XmlDocument();
                document.LoadXml(req.ProviderAdditionalInfo);
                additionalInfo = document.DocumentElement;
            }
            IDirectoryService directory = DirectoryServiceFactory.GetService(req.ServiceType, req.Fqdn, req.NetBiosName, additionalInfo,
                req.ClientId, req.AuthorityAudience, req.DirectoryId);
            string localLogon;
            // The password arrives as bytes and a null one stays null instead of being decoded.
            // The local logon name the directory returns is not used here; only the boolean result
            // matters.
            if (!directory.LogOnUser(req.UserName, req.Password == null ? null : Encoding.UTF8.GetString(req.Password), out localLogon))
                throw new FunctionalException(Resources.InvalidCredentials);
        }

        public List<SecurityProviderModel> GetSecurityProvidersModel()
        {
            using (var context = new DataAccessContext())
            {
                var providers = DataAdapterFactory.Instance.GetSecurityProviderDataAdapter(TenantId);
                // The default id is read once, so every model's IsDefault is compared against the
                // same value.
                Guid defaultId = providers.GetDefaultSecurityProviderId(context);
                return providers.GetProviders(context).Select(provider => ToModel(provider, defaultId)).ToList();
            }
        }

        public SecurityProviderModel GetSecurityProvider(Guid securityProviderId)
        {
            // Searches the whole provider list, so each lookup reads every stored provider of the
            // tenant; an id not among them raises ObjectNotFoundException.
            return GetSecurityProvidersModel().FirstOrDefault(provider => provider.SecurityProviderId == securityProviderId)
                ?? throw new ObjectNotFoundException(securityProviderId.ToString());
        }

        /// <summary>
        /// Stores the provider; one without an id is created. An empty name is refused.
        /// </summary>
        public SecurityProviderModel UpdateSecurityProvider(SecurityProviderModel model)
        {
            // The name check runs before anything is built, so an empty name stops the update with
            // nothing saved.
            OrganizationAction.RequireName(model.Name);
            // An empty SecurityProviderId gets a new Guid, so the same call both creates and
            // updates. ServiceType is stored as its enum name and AdditionalInfo as XML; ToModel
            // reverses both with ParseEnum and FromXml.
            var provider = new SecurityProvider
            {
                Id = model.SecurityProviderId == Guid.Empty ? Guid.NewGuid() : model.SecurityProviderId,
                Name = model.Name,
                DirectoryType = model.ServiceType.ToString(),
                Enabled = model.IsEnabled,
                Fqdn = model.Fqdn,
                NetBiosName = model.NetBiosName,
                AdditionalInfo = DirectoryServicePropertiesModel.ToXml(model.AdditionalInfo),
                ClientId = model.ClientId,
                AuthorityAudience = model.AuthorityAudience,
                DirectoryId = model.DirectoryId
            };
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetSecurityProviderDataAdapter(TenantId).Save(provider, context);
            }
            // The result is read back from storage, so it carries the default flag as stored; a
            // provider that cannot be found after saving throws ObjectNotFoundException.
            return GetSecurityProvider(provider.Id);
        }

        /// <summary>
        /// Makes the provider the tenant's default one (IsDefault), or takes the default from it.
        /// </summary>
        public SecurityProviderModel UpdateDefaultSecurityProvider(SecurityProviderModel model)
        {
            using (var context = new DataAccessContext())
            {
                // GetSecurityProvider runs first, so an unknown id is refused with
                // ObjectNotFoundException before ToggleIsDefault is called.
                DataAdapterFactory.Instance.GetSecurityProviderDataAdapter(TenantId).ToggleIsDefault(model.IsDefault, GetSecurityProvider(model.SecurityProviderId).SecurityProviderId, context);
            }
            return GetSecurityProvider(model.SecurityProviderId);
        }

        public List<SecurityProviderModel> EnableSecurityProvidersById(List<Guid> securityProviders)
        {
            return SetEnabled(securityProviders, true);
        }

        public List<SecurityProviderModel> DisableSecurityProvidersById(List<Guid> securityProviders)
        {
            return SetEnabled(securityProviders, false);
        }

        /// <summary>
        /// Deletes the providers; the ones left are returned.
        /// </summary>
        public List<SecurityProviderModel> DeleteSecurityProvidersModel(List<SecurityProviderModel> securityProviders)
        {
            using (var context = new DataAccessContext())
            {
                var providers = DataAdapterFactory.Instance.GetSecurityProviderDataAdapter(TenantId);
                // Each provider is dropped by its id alone; the other fields of the model play no
                // part. An empty list drops nothing and just returns the current providers.
                foreach (SecurityProviderModel provider in securityProviders)
                    providers.Drop(new SecurityProvider { Id = provider.SecurityProviderId }, context);
            }
            return GetSecurityProvidersModel();
        }

        private List<SecurityProviderModel> SetEnabled(List<Guid> securityProviders, bool enabled)
        {
            // All the models are read (ToList) before any is saved, so an unknown id throws before
            // anything changes: for ids A and B with B unknown, reading B throws and A keeps its
            // state. Each save goes through UpdateSecurityProvider, which checks the name again.
            foreach (SecurityProviderModel model in securityProviders.Select(GetSecurityProvider).ToList())
            {
                model.IsEnabled = enabled;
                UpdateSecurityProvider(model);
            }
            // Reads each provider back after the saves, so the returned models show stored state,
            // in the order of the ids given.
            return securityProviders.Select(GetSecurityProvider).ToList();
        }

        private static SecurityProviderModel ToModel(SecurityProvider provider, Guid defaultId)
        {
            // IsDefault is true only for the provider whose id equals the tenant's default id.
            return new SecurityProviderModel
            {
                SecurityProviderId = provider.Id,
                Name = provider.Name,
                ServiceType = GlobalizationHelper.ParseEnum<DirectoryServicesType>(provider.DirectoryType),
                IsEnabled = provider.Enabled,
                Fqdn = provider.Fqdn,
                NetBiosName = provider.NetBiosName,
                AdditionalInfo = DirectoryServicePropertiesModel.FromXml(provider.AdditionalInfo),
                ClientId = provider.ClientId,
                AuthorityAudience = provider.AuthorityAudience,
                DirectoryId = provider.DirectoryId,
                IsDefault = provider.Id == defaultId
            };
        }

        /// <summary>
        /// The directory's root entry: its base path, named by its last part.
        /// </summary>
        public OrganizationNodeMessage GetLdapRootNode(LdapNodeRequest req)
        {
            // The base path comes from the browser built for the stored provider; an unknown
            // provider id throws ObjectNotFoundException there.
            string path = GetTreeBrowser(req.SecurityProviderId).GetBasePath();
            return new OrganizationNodeMessage { Name = path.Substring(path.LastIndexOf('/') + 1), LdapPath = path };
        }

        /// <summary>
        /// The units and groups right under a directory entry.
        /// </summary>
        public List<ILdapItem> GetLdapNodeChildren(LdapNodeRequest req)
        {
            return GetTreeBrowser(req.SecurityProviderId).GetOUChildren(req.Path, true);
        }

        /// <summary>
        /// The users of a directory unit (and its sub-units when asked) or the members of a group.
        /// </summary>
        public List<UserMessage> GetLdapNodeUsers(LdapNodeRequest req)
        {
            IDirectoryTreeBrowser browser = GetTreeBrowser(req.SecurityProviderId);
            // A group returns its members and SearchRecursive plays no part; a unit returns its
            // users, and those of its sub-units when SearchRecursive is set. RetrieveOnlyMailUsers
            // is passed in both cases.
            return req.IsGroup ? browser.GetGroupUsers(req.Path, req.RetrieveOnlyMailUsers) : browser.GetOUUsers(req.Path, req.SearchRecursive, req.RetrieveOnlyMailUsers);
        }

        /// <summary>
        /// The stored provider's directory, browsed with its stored settings.
        /// </summary>
        private IDirectoryTreeBrowser GetTreeBrowser(Guid securityProviderId)
        {
            // The provider is found among the rows of GetSecurityProviders by comparing ids as
            // strings; both sides come from Guid.ToString, so they share one format.
            return DirectoryServiceFactory.GetTreeBrowser(GetSecurityProviders(new VoidRequest()).SecurityProvider.FirstOrDefault(row => row.SecurityProviderId == securityProviderId.ToString())
                ?? throw new ObjectNotFoundException(securityProviderId.ToString()));
        }
    }
}
