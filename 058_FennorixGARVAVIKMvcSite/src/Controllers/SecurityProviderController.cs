/*
 * Serves the administration endpoints for directory security providers. Through them an
 * administrator can list, view, create, test, save, enable, disable and delete providers, choose
 * the default one, and browse an LDAP or Active Directory tree. Each action hands the real work to
 * SecurityProviderActions and only shapes the input and output. Output is either a partial view of
 * ControllersHelper.DIRECTORIES_PANEL with a view model, or JSON text built by ControllersHelper
 * or SerializeWithoutCamel. Saving first runs two levels of validation, the provider-wide checks
 * and then the per-directory checks on AdditionalInfo, and nothing is saved if any message was
 * collected. Tree browsing goes in three separate requests: root node, node children and node
 * users, each posting back the provider settings it needs.
 */
#pragma warning disable CS1591

namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using Microsoft.Identity.Client;
    using Fennorix.BusinessLayer.Models.Security;
    using Fennorix.Common;
    using Fennorix.GARVAVIK.Mvc.Helpers;
    using Fennorix.GARVAVIK.Mvc.Models.LDAP;
    using Fennorix.GARVAVIK.Mvc.Site.Helpers;
    using Fennorix.GARVAVIK.Mvc.Site.Handlers;
    using Fennorix.GARVAVIK.Mvc.Site.Helpers.Handlers;
    using Fennorix.GARVAVIK.Mvc.Site.Properties;
    using Fennorix.GARVAVIK.Mvc.Site.ViewModels;
    using Qframework.Common;
    using Qframework.Web.Mvc;
    using Qframework.Web.Mvc.Binders;
    using Qframework.Web.Mvc.Models.CustomProperties;
    using FrameworkResources = Qframework.Web.Mvc.Properties.Resources;

    /// <summary>
    /// Security providers controller.
    /// </summary>
    public class SecurityProviderController : GARVAVIKController
    {
        /// <summary>
        /// Retrieves security providers.
        /// </summary>
        /// <returns>Security providers.</returns>
        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetSecurityProviders()
        {
            // Returns the full provider list unfiltered, unlike the directory explorer views,
            // which keep only Active Directory and LDAP entries.
            var securityProviders = await this.SecurityProviderActions.GetSecurityProviders();

            // The list is wrapped by SerializeOkJson and written as JSON text rather than returned
            // as a JsonResult.
            return this.Content(ControllersHelper.SerializeOkJson(this, securityProviders), "application/json");
        }

        /// <summary>
        /// Shows Ldap security providers.
        /// </summary>
        /// <param name="model">Model.</param>
        /// <returns><see cref="ActionResult"/> object.</returns>
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ActionResult> ShowLdapSecurityProviders(DirectoryExplorerModel model)
        {
            // No node id is passed, so the view model receives null for nodeId and the explorer
            // opens without a chosen node.
            var vm = await this.GetSecurityProvidersViewModel(model);
            return this.PartialView(ControllersHelper.DIRECTORIES_PANEL, vm);
        }

        /// <summary>
        /// Shows directory providers.
        /// </summary>
        /// <param name="model">Model.</param>
        /// <param name="nodeId">Node id.</param>
        /// <returns><see cref="ActionResult"/> object.</returns>
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [HttpPost]
        public async Task<ActionResult> ShowDirectoryProviders(DirectoryExplorerModel model, Guid nodeId)
        {
            // Renders the same panel as ShowLdapSecurityProviders, but with the node the explorer
            // should open at.
            var vm = await this.GetSecurityProvidersViewModel(model, nodeId);
            return this.PartialView(ControllersHelper.DIRECTORIES_PANEL, vm);
        }

        /// <summary>
        /// Gets a new instance of a <see cref="DirectoryExplorerViewModel"/>.
        /// </summary>
        /// <param name="model">Model to be used for the view model.</param>
        /// <param name="nodeId">Node identifier.</param>
        /// <returns>New instance of a <see cref="DirectoryExplorerViewModel"/>.</returns>
        private async Task<DirectoryExplorerViewModel> GetSecurityProvidersViewModel(
            DirectoryExplorerModel model, Guid? nodeId = default(Guid?))
        {
            var allProviders = await this.SecurityProviderActions.GetSecurityProviders();
            // Only Active Directory and LDAP providers can be browsed as a tree, so every other
            // service type is dropped here; the filtered list may be empty if none are configured.
            var filteredItems = allProviders.Where(e =>
                e.ServiceType == DirectoryServicesType.ActiveDirectory ||
                e.ServiceType == DirectoryServicesType.Ldap).ToList();

            // Panel type and expanded state are copied from the request model, ShowExpanded taking
            // the value of IncludesUserTable.
            return new DirectoryExplorerViewModel(filteredItems, model, nodeId)
            {
                PanelType = model.PanelType,
                ShowExpanded = model.IncludesUserTable,
            };
        }

        /// <summary>
        /// Deletes security providers.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <returns>A <see cref="ContentResult"/>.</returns>
        [JsonErrorHandler(false)]
        [HttpPost]
        [ToolOperationAuthorize(ToolOperation.EditProperties)]
        public async Task<ContentResult> Delete(List<SimpleSecurityProviderViewModel> items)
        {
            // Only the id and name of each posted item are carried over; all other provider fields
            // stay at their defaults in the models sent for deletion. The loop needs items to be
            // non-null.
            var securityProviders = new List<SecurityProviderModel>();
            foreach (var item in items)
            {
                securityProviders.Add(new SecurityProviderModel()
                {
                    SecurityProviderId = item.SecurityProviderId,
                    Name = item.Name
                });
            }

            // The actions return the provider list left after deletion, which is then sorted by
            // name ascending; for example "Zeta", "Alpha" comes back as "Alpha", "Zeta". OrderBy
            // keeps equal names in the order they were returned.
            var updatedSecurityProviders = await this.SecurityProviderActions.Delete(securityProviders);
            updatedSecurityProviders = updatedSecurityProviders.OrderBy(e => e.Name).ToList();

            return this.Content(ControllersHelper.SerializeOkJson(this, updatedSecurityProviders), "application/json");
        }

        /// <summary>
        /// Gets Ldap root node.
        /// </summary>
        /// <param name="securityProvider"><see cref="SecurityProviderModel"/> object.</param>
        /// <returns><see cref="ActionResult"/> object.</returns>
        [ValidateInput(false)]
        [JsonErrorHandler(true)]
        [HttpPost]
        public ContentResult GetLdapRootNode([ModelBinder(typeof(JsonModelBinder<SecurityProviderModel>))] SecurityProviderModel securityProvider)
        {
            // This call is synchronous, unlike most provider actions used in this controller.
            var model = SecurityProviderActions.GetLdapRootNode(securityProvider);
            // Wraps the root in a single tree node. Its id comes from the OrganizationNodeModel id
            // and its parent is "#". It starts selected, and Children is true without any being
            // loaded here, so its children come later from GetLdapNodeChildren.
            var result = new TreeDataModel()
            {
                Data = model,
                Text = model.Name,
                Id = (model as OrganizationNodeModel).Id.ToString(),
                Type = "organizationUnit",
                Parent = "#",
                Children = true,
                State = new Dictionary<string, bool>() { { "selected", true } },
            };

            // Serialized with SerializeWithoutCamel instead of the SerializeOkJson used by the
            // list, save and user actions.
            return this.Content(this.SerializeWithoutCamel(result), "application/json");
        }

        /// <summary>
        /// Gets Ldap node children.
        /// </summary>
        /// <param name="securityProvider"><see cref="SecurityProviderWithParentModel"/> object.</param>
        /// <returns><see cref="ActionResult"/> object.</returns>
        [ValidateInput(false)]
        [JsonErrorHandler(true)]
        [HttpPost]
        public ContentResult GetLdapNodeChildren([ModelBinder(typeof(JsonModelBinder<SecurityProviderWithParentModel>))] SecurityProviderWithParentModel securityProvider)
        {
            // The posted model carries OuPath and ParentId on top of the provider settings; the
            // cast gives the SecurityProviderModel form the actions take, while OuPath selects
            // whose children are read.
            var securityProviderModel = (SecurityProviderModel)securityProvider;
            var models = SecurityProviderActions.GetLdapNodeChildren(securityProviderModel, securityProvider.OuPath);
            var result = new List<TreeDataModel>();
            foreach (var item in models)
            {
                // Each child gets a fresh random id on every call, so the same directory entry
                // gets a different id each time its parent is expanded. It is tied to its parent
                // only through the ParentId the client sent.
                var data = new TreeDataModel()
                {
                    Parent = securityProvider.ParentId.ToString(),
                    Data = item,
                    Text = item.Name,
                    Id = Guid.NewGuid().ToString(),
                };

                // Groups are leaves: Children keeps its default. Every other entry is shown as an
                // organizational unit that can be expanded with another call to this action.
                if (item is GroupModel)
                {
                    data.Type = "group";
                }
                else
                {
                    data.Type = "organizationUnit";
                    data.Children = true;
                }

                result.Add(data);
            }

            return this.Content(this.SerializeWithoutCamel(result), "application/json");
        }

        /// <summary>
        /// Gets Ldap node users.
        /// </summary>
        /// <param name="securityProvider"><see cref="SecurityProviderWithUserFilterModel"/> object.</param>
        /// <returns><see cref="ActionResult"/> object.</returns>
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [HttpPost]
        public ContentResult GetLdapNodeUsers([ModelBinder(typeof(JsonModelBinder<SecurityProviderWithUserFilterModel>))] SecurityProviderWithUserFilterModel securityProvider)
        {
            // The whole posted model serves as the provider settings, and its Path, IsGroup,
            // SearchRecursive and RetrieveOnlyMailUsers fields shape which users are read. Unlike
            // the two tree actions, the result goes through SerializeOkJson.
            var result = SecurityProviderActions.GetLdapNodeUsers(
                securityProvider,
                securityProvider.Path,
                securityProvider.IsGroup,
                securityProvider.SearchRecursive,
                securityProvider.RetrieveOnlyMailUsers);
            return this.Content(ControllersHelper.SerializeOkJson(this, result), "application/json");
        }

        /// <summary>
        /// Show securityProviders.
        /// </summary>
        /// <returns>An ActionResult.</returns>
        [ToolOperationAuthorize(ToolOperation.EditProperties)]
        [HttpGet]
        public async Task<ActionResult> ShowSecurityProviders()
        {
            // Unlike the explorer views, this management list keeps providers of every service
            // type.
            var models = await this.SecurityProviderActions.GetSecurityProviders();
            var vm = new SecurityProvidersViewModel(models);
            return this.PartialView(ControllersHelper.DIRECTORIES_PANEL, vm);
        }

        /// <summary>
        /// Gets the directory services type.
        /// </summary>
        /// <returns>List of possible directory services.</returns>
        private List<DirectoryServicesType> GetDirectoryServiceTypes()
        {
            // Starts from every value of the enum, in the order Enum.GetValues gives, which is
            // ascending by underlying value; that order becomes the drop-down order in
            // ShowSecurityProviderProperties.
            List<DirectoryServicesType> directoryServicesTypes = Enum.GetValues(typeof(DirectoryServicesType)).Cast<DirectoryServicesType>().ToList();

            // On an on-premise installation the Fennorix type is taken out, so it can't be picked
            // there; elsewhere all enum values stay in the list.
            if (InstallationManager.Instance.IsOnPremiseInstallation())
            {
                directoryServicesTypes.Remove(DirectoryServicesType.Fennorix);
            }

            return directoryServicesTypes;
        }

        /// <summary>
        /// Shows properties.
        /// </summary>
        /// <param name="securityProviderId">SecurityProvider Id.</param>
        /// <returns>An ActionResult.</returns>
        [ToolOperationAuthorize(ToolOperation.EditProperties)]
        [HttpGet]
        public async Task<ActionResult> ShowSecurityProviderProperties(Guid? securityProviderId)
        {
            SecurityProviderModel securityProvider;
            // A missing id means a new provider: an empty model is shown instead of a loaded one,
            // so the same form serves both creating and editing.
            if (securityProviderId.HasValue)
            {
                securityProvider = await this.SecurityProviderActions.GetSecurityProvider(securityProviderId.Value);
            }
            else
            {
                securityProvider = new SecurityProviderModel();
            }

            // Builds the service-type drop-down, whose value is the enum name, for example "Ldap",
            // and whose text is the matching localized resource.
            var providerItems = new List<SelectListItem>();
            List<DirectoryServicesType> services = GetDirectoryServiceTypes();
            foreach (var item in services)
            {
                // A type with no case in the switch below keeps this empty text, yet still gets an
                // entry in the list.
                string text = string.Empty;

                switch (item)
                {
                    case DirectoryServicesType.ActiveDirectory:
                        text = Resources.ActiveDirectory;
                        break;
                    case DirectoryServicesType.Ldap:
                        text = Resources.Ldap;
                        break;
                    case DirectoryServicesType.NTDomain:
                        text = Resources.NTDomain;
                        break;
                    case DirectoryServicesType.GoogleActiveDirectory:
                        text = Resources.Google_Microsoft;
                        break;
                    case DirectoryServicesType.AzureActiveDirectory:
                        text = Resources.AzureActiveDirectory;
                        break;
                    case DirectoryServicesType.Fennorix:
                        text = Resources.Fennorix;
                        break;
                }

                providerItems.Add(new SelectListItem()
                {
                    Value = item.ToString(),
                    Text = text,
                });
            }

            // The view model gets both the provider and the filtered type list, so an existing
            // provider's type may be absent from the drop-down if it was removed above.
            var vm = new SecurityProviderViewModel(securityProvider, providerItems);
            return this.PartialView(ControllersHelper.DIRECTORIES_PANEL, vm);
        }

        /// <summary>
        /// Gets directory service configuration.
        /// </summary>
        /// <param name="directoryServiceRequestData">Directory Service Request Data.</param>
        /// <returns>Directory service configuration partial view.</returns>
        [ValidateInput(false)]
        [ToolOperationAuthorize(ToolOperation.EditProperties)]
        [JsonErrorHandler(false)]
        [HttpPost]
        public ActionResult ShowDirectoryServiceConfiguration(DirectoryServiceRequestViewModel directoryServiceRequestData)
        {
            // Nothing is loaded here; the panel is built only from the configuration and service
            // type posted by the client.
            var vm = new DirectoryServiceConfigurationViewModel(
                directoryServiceRequestData.DirectoryServiceConfiguration,
                directoryServiceRequestData.ServiceType);

            return this.PartialView(ControllersHelper.DIRECTORIES_PANEL, vm);
        }

        /// <summary>
        /// Tests security provider configuration with the given credentials.
        /// </summary>
        /// <param name="testModel">Security Provider Test Model.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>A <see cref="ContentResult"/>.</returns>
        [ValidateInput(false)]
        [ToolOperationAuthorize(ToolOperation.EditProperties)]
        [JsonErrorHandler(false)]
        [HttpPost]
        public async Task<ContentResult> TestSecurityProvider(TestSecurityProviderViewModel testModel, CancellationToken cancellationToken = default(CancellationToken))
        {
            var securityProvider = testModel.SecurityProvider;

            var username = testModel.UserName;
            var password = testModel.Password;

            // Only the user name is required before testing; the password is passed on as given,
            // even when empty.
            if (string.IsNullOrEmpty(username))
            {
                return this.Content(ControllersHelper.SerializeErrorJson(this, Resources.UserNameMustBeEntered, null), "application/json");
            }

            CancellationToken clientDisconnectedToken = this.Response.ClientDisconnectedToken;
            // The test gets a token linked to both the action's token and the response's
            // client-disconnected token, so it is cancelled when either fires, for example when
            // the browser drops the request.
            CancellationTokenSource linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, clientDisconnectedToken);

            // No result is read from the test call; the OK reply with null data is sent once it
            // completes.
            await this.SecurityProviderActions.TestSecurityProvider(securityProvider, username, password, linkedTokenSource.Token);
            return this.Content(ControllersHelper.SerializeOkJson(this, null), "application/json");
        }

        /// <summary>
        /// Saves security provider configuration.
        /// </summary>
        /// <param name="securityProviderConfiguration">Security provider configuration.</param>
        /// <returns><see cref="ContentResult"/> object.</returns>
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [HttpPost]
        [ToolOperationAuthorize(ToolOperation.EditProperties)]
        public async Task<ContentResult> SaveSecurityProviderConfiguration([ModelBinder(typeof(JsonModelBinder<SecurityProviderModel>))] SecurityProviderModel securityProviderConfiguration)
        {
            // Validation runs before anything is saved; a null model yields the single
            // InvalidConfiguration message.
            List<string> validationErrors = this.ValidateConfiguration(securityProviderConfiguration);
            if (validationErrors.Count > 0)
            {
                // Errors go back as a list with an empty main message, and the save below is
                // skipped.
                return this.Content(ControllersHelper.SerializeErrorJson(this, string.Empty, validationErrors), "application/json");
            }

            // The value returned by the save is sent back to the client as the reply data.
            var newID = await this.SecurityProviderActions.SaveSecurityProviderConfiguration(securityProviderConfiguration);
            return this.Content(ControllersHelper.SerializeOkJson(this, newID), "application/json");
        }

        /// <summary>
        /// Validates Security Provider Configuration.
        /// </summary>
        /// <param name="securityProviderConfiguration">Security provider configuration.</param>
        /// <returns>List of errors. Empty list means no errors.</returns>
        private List<string> ValidateConfiguration(SecurityProviderModel securityProviderConfiguration)
        {
            List<string> result = new List<string>();
            // A null model stops here with one message, so no property below is read.
            if (securityProviderConfiguration == null)
            {
                result.Add(FrameworkResources.InvalidConfiguration);
                return result;
            }

            // Checks accumulate rather than stop at the first, so the user sees every missing
            // field at once.
            if (string.IsNullOrEmpty(securityProviderConfiguration.Name))
            {
                result.Add(string.Format(FrameworkResources.PropertyRequired, FrameworkResources.Name));
            }

            // FQDN and NetBIOS name are required for every service type except Google and Azure;
            // an LDAP provider with both empty gets two messages.
            if (string.IsNullOrEmpty(securityProviderConfiguration.Fqdn) &&
                securityProviderConfiguration.ServiceType != DirectoryServicesType.GoogleActiveDirectory && securityProviderConfiguration.ServiceType != DirectoryServicesType.AzureActiveDirectory)
            {
                result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.FQDN));
            }

            if (string.IsNullOrEmpty(securityProviderConfiguration.NetBiosName) &&
                securityProviderConfiguration.ServiceType != DirectoryServicesType.GoogleActiveDirectory && securityProviderConfiguration.ServiceType != DirectoryServicesType.AzureActiveDirectory)
            {
                result.Add(string.Format(FrameworkResources.PropertyRequired, FrameworkResources.NetBiosName));
            }

            if (securityProviderConfiguration.ServiceType == DirectoryServicesType.AzureActiveDirectory)
            {
                // For Azure, the authority audience and the client id are required, and a
                // directory id too, but only when the audience equals the AzureAdMyOrg name; all
                // these cases add the same single message naming Azure Active Directory.
                if (string.IsNullOrEmpty(securityProviderConfiguration.AuthorityAudience) ||
                securityProviderConfiguration.ClientId == null ||
                (securityProviderConfiguration.AuthorityAudience == AadAuthorityAudience.AzureAdMyOrg.ToString() &&
                securityProviderConfiguration.DirectoryId == null))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.AzureActiveDirectory));
                }
            }

            if (securityProviderConfiguration.ServiceType == DirectoryServicesType.Ldap || securityProviderConfiguration.ServiceType == DirectoryServicesType.ActiveDirectory)
            {
                // LDAP and Active Directory need their AdditionalInfo; without it the list returns
                // at once. For example, an LDAP model with empty name, FQDN and NetBIOS name and
                // no AdditionalInfo returns four messages.
                if (securityProviderConfiguration.AdditionalInfo == null)
                {
                    result.Add(Resources.DirectoryServiceMustBeConfigured);
                    return result;
                }
            }

            // For other service types AdditionalInfo is optional, but when present it is checked
            // by the overload below and its messages are appended.
            if (securityProviderConfiguration.AdditionalInfo != null)
            {
                result.AddRange(this.ValidateConfiguration(securityProviderConfiguration.AdditionalInfo));
            }

            return result;
        }

        /// <summary>
        /// Validates Security Provider Configuration.
        /// </summary>
        /// <param name="additionalInformation">Additional information.</param>
        /// <returns>List of errors. Empty list means no errors.</returns>
        private List<string> ValidateConfiguration(DirectoryServicePropertiesModel additionalInformation)
        {
            List<string> result = new List<string>();
            if (additionalInformation == null)
            {
                result.Add(FrameworkResources.InvalidConfiguration);
                return result;
            }

            // The branch follows the DirectoryServiceType stored in the properties, not the
            // provider's ServiceType, and the object must be the matching subclass, otherwise
            // InvalidConfiguration is the only message.
            if (additionalInformation.DirectoryServiceType == DirectoryServicesType.Ldap)
            {
                var configurationInformation = additionalInformation as LDAPDirectoryServicePropertiesModel;
                if (configurationInformation == null)
                {
                    result.Add(FrameworkResources.InvalidConfiguration);
                    return result;
                }

                int portValue;

                LdapAuthenticationType authenticationType = configurationInformation.AuthenticationType;
                if (string.IsNullOrEmpty(authenticationType.ToString()))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.AuthenticationType));
                }

                // The port may be left empty; when set it must parse as an int, so "389" passes
                // and "389a" adds a message.
                if (!string.IsNullOrEmpty(configurationInformation.ServerPort) && !int.TryParse(configurationInformation.ServerPort, out portValue))
                {
                    result.Add(Resources.ServerPortMustBeANumber);
                }

                // The checks below cover user, organizational unit and group attributes. Object
                // class and name attribute checks repeat per section with the same text, so the
                // list can hold an identical message up to three times.
                if (string.IsNullOrEmpty(configurationInformation.UserLoginNameAttribute))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.LoginNameAttribute));
                }

                if (string.IsNullOrEmpty(configurationInformation.UserNameAttribute))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.NameAttribute));
                }

                if (string.IsNullOrEmpty(configurationInformation.UserDescriptionAttribute))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.DescriptionAttribute));
                }

                if (string.IsNullOrEmpty(configurationInformation.UserObjectClass))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.ObjectClass));
                }

                if (string.IsNullOrEmpty(configurationInformation.UserEmailAttribute))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.EmailAttribute));
                }

                if (string.IsNullOrEmpty(configurationInformation.OrganizationalUnitObjectClass))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.ObjectClass));
                }

                if (string.IsNullOrEmpty(configurationInformation.OrganizationalUnitNameAttribute))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.NameAttribute));
                }

                if (string.IsNullOrEmpty(configurationInformation.GroupObjectClass))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.ObjectClass));
                }

                if (string.IsNullOrEmpty(configurationInformation.GroupNameAttribute))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.NameAttribute));
                }

                if (string.IsNullOrEmpty(configurationInformation.GroupMemberAttribute))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.MemberAttribute));
                }
            }
            else if (additionalInformation.DirectoryServiceType == DirectoryServicesType.ActiveDirectory)
            {
                // For Active Directory a wrong subclass adds InvalidConfiguration, and the method
                // then ends anyway since no other check follows.
                var configurationInformation = additionalInformation as ActiveDirectoryServicePropertiesModel;
                if (configurationInformation == null)
                {
                    result.Add(FrameworkResources.InvalidConfiguration);
                }
                else if (string.IsNullOrEmpty(configurationInformation.UseNetworkCredentials.ToString()))
                {
                    result.Add(string.Format(FrameworkResources.PropertyRequired, Resources.UseNetworkCredentials));
                }
            }

            // Any other directory service type gets no checks here and returns an empty list.
            return result;
        }

        /// <summary>
        /// Enables security providers.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <returns>A <see cref="ContentResult"/>.</returns>
        [JsonErrorHandler(false)]
        [HttpPost]
        [ValidateInput(false)]
        [ToolOperationAuthorize(ToolOperation.EditProperties)]
        public async Task<ContentResult> Enable(List<SecurityProviderModel> items)
        {
            // The posted list is passed through unchanged, and the updated list from the actions
            // is what the client gets back.
            List<SecurityProviderModel> updatedItems = await this.SecurityProviderActions.Enable(items);

            return this.Content(ControllersHelper.SerializeOkJson(this, updatedItems), "application/json");
        }

        /// <summary>
        /// Disables security providers.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <returns>A <see cref="ContentResult"/>.</returns>
        [JsonErrorHandler(false)]
        [HttpPost]
        [ValidateInput(false)]
        [ToolOperationAuthorize(ToolOperation.EditProperties)]
        public async Task<ContentResult> Disable(List<SecurityProviderModel> items)
        {
            // Mirrors Enable: the posted list goes straight to the actions and their updated list
            // is returned.
            List<SecurityProviderModel> updatedItems = await this.SecurityProviderActions.Disable(items);

            return this.Content(ControllersHelper.SerializeOkJson(this, updatedItems), "application/json");
        }

        /// <summary>
        /// Updates selected Security Provider.
        /// </summary>
        /// <param name="selectedItem">Selected item.</param>
        /// <returns>An awaitable task.</returns>
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        [HttpPost]
        [ToolOperationAuthorize(ToolOperation.EditProperties)]
        public async Task<ContentResult> UpdateDefaultSecurityProvider(SecurityProviderModel selectedItem)
        {
            // Only a provider that is not already the default can be made default. The posted
            // IsDefault flag decides this, and a true value returns
            // SetAsDefaultSecurityProviderError without calling the actions.
            if (!selectedItem.IsDefault)
            {
                var updatedItem = await this.SecurityProviderActions.UpdateDefaultSecurityProvider(selectedItem);
                return this.Content(ControllersHelper.SerializeOkJson(this, updatedItem), "application/json");
            }
            else
            {
                return this.Content(ControllersHelper.SerializeErrorJson(this, Resources.SetAsDefaultSecurityProviderError, null), "application/json");
            }
        }
    }
}
