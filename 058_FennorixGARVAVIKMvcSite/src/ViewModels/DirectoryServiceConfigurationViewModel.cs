/*
 * Builds the form model for editing directory service connection settings, as either LDAP or
 * Active Directory. The constructor adds groups and properties to the inherited Groups and
 * Properties collections. A single running index sets the order of the properties across all
 * groups. Stored values are shown only when the passed configuration has the same service type as
 * the selected one; otherwise fields start empty or with built-in defaults. The LDAP branch adds
 * general, credential and object-mapping groups, while the Active Directory branch adds a checkbox
 * that carries nested network credential fields.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Common;
using Fennorix.GARVAVIK.Mvc.Site.Properties;
using Fennorix.GARVAVIK.Mvc.Site.ViewModels;
using Fennorix.GARVAVIK.Mvc.ViewModels;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// Form panel model whose whole layout and initial values are set in its constructor, so it
    /// carries no state beyond what the base class holds.
    /// </summary>
    public class DirectoryServiceConfigurationViewModel : SimpleFormModel
    {

        /// <summary>
        /// The configuration may be null, and serviceTypeSelected alone decides which branch runs.
        /// A type other than LDAP or ActiveDirectory gets only the header group and the module
        /// name.
        /// </summary>
        public DirectoryServiceConfigurationViewModel(DirectoryServicePropertiesModel directoryConfiguration, DirectoryServicesType serviceTypeSelected)
        {
            AllowSave = true;
            AllowCollapse = true;
            ShowExpanded = false;
            PanelType = PanelType.Primary;
            this.HeaderIconClass = "fa fa-address-book";
            // Each property creation takes index++, so the order follows creation order, e.g. the
            // header gets 0 and the LDAP ServiceType property gets 1.
            int index = 0;
            // Names the property whose value is shown in the panel header; that property is
            // created just below under the same name.
            this.HeaderPropertyName = "ServiceType";

            // Order -1 keeps the header group ahead of the content groups, which use order 0 and
            // above.
            this.Groups.Add("headerGroup", new FormGroupModel(-1, "headerGroup", string.Empty));
            // LDAP gets the LDAP caption, and every other selected type gets the AD caption.
            var property = PropertiesHelper.CreateProperty("ServiceType", string.Empty, "headerGroup", index++, ItemScope.System, serviceTypeSelected == DirectoryServicesType.LDAP ? Resources.LdapProperties : Resources.ADProperties);
            // Binds the displayed text to a client-side translationKey value rather than showing
            // the value set here.
            property.HtmlAttributes = new Dictionary<string, object> { { "data-bind", "text: translationKey" } };
            this.Properties.Add(property);

            // False when no configuration is passed or its type differs from the selection. Every
            // later read of a stored value is gated on this flag, so switching type shows defaults
            // instead of another type's settings.
            bool isSameServiceType = directoryConfiguration != null && directoryConfiguration.DirectoryServiceType == serviceTypeSelected;

            if (serviceTypeSelected == DirectoryServicesType.LDAP)
            {
                // The stored model is dereferenced only when isSameServiceType is true.
                var ldapProperties = directoryConfiguration != null ? directoryConfiguration as LDAPDirectoryServicePropertiesModel : new LDAPDirectoryServicePropertiesModel();

                //General settings group
                this.Groups.Add("GeneralGroup", new FormGroupModel(0, "GeneralGroup", Resources.General, true, true, true, true));

                var loginNameTypeItems = new List<SelectListItem>();

                // One option per enum member, using the member name as both value and text.
                foreach (LdapAuthenticationType value in Enum.GetValues(typeof(LdapAuthenticationType)))
                {
                    loginNameTypeItems.Add(new SelectListItem { Value = value.ToString(), Text = value.ToString() });
                }

                // Shares the header property's name but has Tab scope and holds the enum name of
                // the selected type as its value (set below).
                var serviceTypeProperty = PropertiesHelper.CreateProperty("ServiceType", string.Empty, "GeneralGroup", index++, ItemScope.Tab);
                var authenticationTypeProperty = PropertiesHelper.CreateComboBoxProperty("AuthenticationType", Resources.AuthenticationType, "GeneralGroup", loginNameTypeItems, index++, allowMultiple: false);

                int maxPortValue = 65535;
                int minPortValue = 1;
                // Zero decimals and bounds 1 to 65535 restrict input to valid TCP port numbers.
                var portProperty = PropertiesHelper.CreateNumericProperty("ServerPort", Resources.ServerPort, "GeneralGroup", index++, allowDecimals: 0, minimumValue: minPortValue, maximumValue: maxPortValue);

                var baseSearchProperty = PropertiesHelper.CreateProperty("BaseDistinguishedName", Resources.BaseDistinguishedName, "GeneralGroup", index++);
                serviceTypeProperty.Value = serviceTypeSelected.ToString();
                // For a new or different-type configuration this is the enum's zero value.
                LdapAuthenticationType authType = isSameServiceType ? ldapProperties.AuthenticationType : default(LdapAuthenticationType);
                authenticationTypeProperty.Value = authType.ToString();
                // The port starts empty and is filled only when the stored text parses as an
                // integer.
                portProperty.Value = string.Empty;

                if (isSameServiceType)
                {
                    int serverPort;
                    if (int.TryParse(ldapProperties.ServerPort, out serverPort))
                    {
                        // Out-of-range stored ports are clamped. For example "0" becomes 1,
                        // "70000" becomes 65535 and "389" stays 389, while "abc" fails the parse
                        // and leaves the field empty.
                        serverPort = serverPort < minPortValue ? minPortValue : serverPort > maxPortValue ? maxPortValue : serverPort;
                        portProperty.Value = serverPort.ToString();
                    }
                }

                baseSearchProperty.Value = isSameServiceType ? ldapProperties.BaseDistinguishedName : string.Empty;

                this.Properties.Add(serviceTypeProperty);
                this.Properties.Add(authenticationTypeProperty);
                this.Properties.Add(portProperty);
                this.Properties.Add(baseSearchProperty);

                //Directory service credentials
                this.Groups.Add("CredentialsGroup", new FormGroupModel(0, "CredentialsGroup", Resources.CredentialsUsedToQueryTheLDAPDirectory, true, true, true, true));

                var userProperty = PropertiesHelper.CreateProperty("UserName", Qframework.Web.Mvc.Properties.Resources.User, "CredentialsGroup", index++);
                var authOptions = new Dictionary<string, object>() { { "type", "password" } };
                // The password input is masked through the type attribute, but its value is still
                // filled with the stored password below.
                var passwordProperty = PropertiesHelper.CreateProperty("Password", Qframework.Web.Mvc.Properties.Resources.Password, "CredentialsGroup", index++);
                passwordProperty.HtmlAttributes = authOptions;

                userProperty.Value = isSameServiceType ? ldapProperties.UserName : string.Empty;
                passwordProperty.Value = isSameServiceType ? ldapProperties.Password : string.Empty;

                this.Properties.Add(userProperty);
                this.Properties.Add(passwordProperty);
                
                var userConfigurationGroupId = "UserConfiguration";
                var organizationalUnitConfigurationGroupId = "OrganizationalUnitConfiguration";
                var groupConfigurationGroupId = "GroupConfiguration";
               
                //LDAP configuration groups

                this.Groups.Add(userConfigurationGroupId, new FormGroupModel(0, userConfigurationGroupId, Resources.UserConfiguration));
                // The three mapping groups take orders 0, 1 and 2.
                this.Groups.Add(organizationalUnitConfigurationGroupId, new FormGroupModel(1, organizationalUnitConfigurationGroupId, Resources.OrganizationalUnitConfiguration));
                this.Groups.Add(groupConfigurationGroupId, new FormGroupModel(2, groupConfigurationGroupId, Resources.GroupConfiguration));
                
                //User configuration properties

                var UserObjectClassProperty = PropertiesHelper.CreateProperty("UserObjectClass", Resources.ObjectClass, userConfigurationGroupId, index++, ItemScope.Group);
               
                var loginNameAttributeProperty = PropertiesHelper.CreateProperty("UserLoginNameAttribute", Resources.LoginNameAttribute, userConfigurationGroupId, index++, ItemScope.Group);
                var userNameProperty = PropertiesHelper.CreateProperty("UserNameAttribute", Resources.NameAttribute, userConfigurationGroupId, index++, ItemScope.Group);
                var userdescriptionProperty = PropertiesHelper.CreateProperty("UserDescriptionAttribute", Resources.DescriptionAttribute, userConfigurationGroupId, index++, ItemScope.Group);
                var userEmailProperty = PropertiesHelper.CreateProperty("UserEmailAttribute", Resources.EmailAttribute, userConfigurationGroupId, index++, ItemScope.Group);
                // Unlike its sibling properties, this one passes no scope, so it gets whatever
                // scope the helper applies when none is given.
                var enabledProperty = PropertiesHelper.CreateProperty("UserEnabledAttribute", Resources.EnabledAttribute, userConfigurationGroupId, index++);

                // Each mapping field reads as (stored ?? default) when the type matches, else the
                // default. A matching configuration with a null UserObjectClass still shows
                // "user".
                UserObjectClassProperty.Value = isSameServiceType ? ldapProperties.UserObjectClass ?? "user" : "user";
                loginNameAttributeProperty.Value = isSameServiceType ? ldapProperties.UserLoginNameAttribute ?? "userPrincipalName" : "userPrincipalName";
                userNameProperty.Value = isSameServiceType ? ldapProperties.UserNameAttribute ?? "sAMAccountName" : "sAMAccountName";
                userdescriptionProperty.Value = isSameServiceType ? ldapProperties.UserDescriptionAttribute ?? "Description" : "Description";
                userEmailProperty.Value = isSameServiceType ? ldapProperties.UserEmailAttribute ?? "Email" : "Email";
                // The enabled attribute has no default and stays empty unless one is stored.
                enabledProperty.Value = isSameServiceType ? ldapProperties.UserEnabledAttribute ?? string.Empty : string.Empty;

                this.Properties.Add(UserObjectClassProperty);
                this.Properties.Add(loginNameAttributeProperty);
                this.Properties.Add(userNameProperty);
                this.Properties.Add(userdescriptionProperty);
                this.Properties.Add(userEmailProperty);
                this.Properties.Add(enabledProperty);

                //OrganizationalUnit configuration properties

                var organizationalUnitObjectClassProperty = PropertiesHelper.CreateProperty("OrganizationalUnitObjectClass", Resources.ObjectClass, organizationalUnitConfigurationGroupId, index++, ItemScope.Group);

                var organizationalUserNameProperty = PropertiesHelper.CreateProperty("OrganizationalUnitNameAttribute", Resources.NameAttribute, organizationalUnitConfigurationGroupId, index++, ItemScope.Group);

                // The organizational unit defaults are "organizationalUnit" for the class and "ou"
                // for the name attribute.
                organizationalUnitObjectClassProperty.Value = isSameServiceType ? ldapProperties.OrganizationalUnitObjectClass ?? "organizationalUnit" : "organizationalUnit";

                organizationalUserNameProperty.Value = isSameServiceType ? ldapProperties.OrganizationalUnitNameAttribute ?? "ou" : "ou";

                this.Properties.Add(organizationalUnitObjectClassProperty);
                this.Properties.Add(organizationalUserNameProperty);

                //Group configuration properties

                var GroupObjectClassProperty = PropertiesHelper.CreateProperty("GroupObjectClass", Resources.ObjectClass, groupConfigurationGroupId, index++, ItemScope.Group);

                var groupNameProperty = PropertiesHelper.CreateProperty("GroupNameAttribute", Resources.NameAttribute, groupConfigurationGroupId, index++, ItemScope.Group);

                var groupMemberProperty = PropertiesHelper.CreateProperty("GroupMemberAttribute", Resources.MemberAttribute, groupConfigurationGroupId, index++, ItemScope.Group);

                // The group defaults are "group", "sAMAccountName" and "member", applied the same
                // way as the user fields.
                GroupObjectClassProperty.Value = isSameServiceType ? ldapProperties.GroupObjectClass ?? "group" : "group";
               
                groupNameProperty.Value = isSameServiceType ? ldapProperties.GroupNameAttribute ?? "sAMAccountName" : "sAMAccountName";

                groupMemberProperty.Value = isSameServiceType ? ldapProperties.GroupMemberAttribute ?? "member" : "member";

                this.Properties.Add(GroupObjectClassProperty);
                this.Properties.Add(groupNameProperty);
                this.Properties.Add(groupMemberProperty);
            }
            else if (serviceTypeSelected == DirectoryServicesType.ActiveDirectory)
            {
                // As in the LDAP branch, the stored model is read only when isSameServiceType is
                // true.
                var adProperties = directoryConfiguration != null ? directoryConfiguration as ActiveDirectoryServicePropertiesModel : new ActiveDirectoryServicePropertiesModel();

                //Directory service credentials
                this.Groups.Add("CredentialsGroup", new FormGroupModel(0, "CredentialsGroup", Resources.CredentialsUsedToDueryDirectory, true, true, true, true));
                // Collects the fields that live inside the credentials container instead of being
                // added directly to Properties.
                var complexProperties = new List<PropertyModel>();

                var credentialsGroup = "NetworkCredentialsGroup";

                // Carries the selected type name inside the nested group so it travels with the
                // credential fields.
                var networkCredentialsGroupTypeItem = PropertiesHelper.CreateProperty("ServiceType", string.Empty, credentialsGroup, index++, ItemScope.Tab);
                complexProperties.Add(networkCredentialsGroupTypeItem);

                var networkCredentialsUserProperty = PropertiesHelper.CreateProperty("UserName", Qframework.Web.Mvc.Properties.Resources.User, credentialsGroup, index++);
                complexProperties.Add(networkCredentialsUserProperty);

                var networkCredencialsAuthOptions = new Dictionary<string, object>() { { "type", "password" } };
                var networkCredentialPasswordProperty = PropertiesHelper.CreateProperty("Password", Qframework.Web.Mvc.Properties.Resources.Password, credentialsGroup, index++);
                networkCredentialPasswordProperty.HtmlAttributes = networkCredencialsAuthOptions;
                complexProperties.Add(networkCredentialPasswordProperty);

                // The nested group takes its order from the running index, like a property.
                var containerGroups = new Dictionary<string, FormGroupModel> { { credentialsGroup, new FormGroupModel(index++, credentialsGroup, string.Empty) } };
                // Wraps the nested fields in a Panel-scoped container placed in CredentialsGroup.
                var networkCredentialsContainer = PropertiesHelper.CreatePropertiesContainerProperty("CredentialSetttings", string.Empty, "CredentialsGroup", index++, ItemScope.Panel, complexProperties, containerGroups);
                // The checkbox owns the container, so the nested user, password and type fields
                // reach the form only through it.
                var useNetworkCredentials = PropertiesHelper.CreateComplexCheckBoxProperty("UseNetworkCredentialsChecbox", Resources.UseNetworkCredentials, "CredentialsGroup", index++, false, false, networkCredentialsContainer, true, true);
                // The blocking flag is set for the checked state and not for the unchecked state.
                useNetworkCredentials.BlocksOnCheck = true;
                useNetworkCredentials.BlocksOnUnCheck = false;

                // Only the checkbox is added to Properties; the nested fields are reached through
                // it.
                this.Properties.Add(useNetworkCredentials);

                networkCredentialsGroupTypeItem.Value = serviceTypeSelected.ToString();

                networkCredentialsUserProperty.Value = isSameServiceType ? adProperties.UserName ?? string.Empty : string.Empty;
                networkCredentialPasswordProperty.Value = isSameServiceType ? adProperties.Password ?? string.Empty : string.Empty;
                // With no matching stored configuration the box starts checked ("True"); otherwise
                // it mirrors the stored flag.
                useNetworkCredentials.Value = isSameServiceType ? adProperties.UseNetworkCredentials.ToString() : bool.TrueString;
            }

            // Set in every case, including a service type that neither branch handles.
            this.ModuleName = "GARVAVIKDirectoryServices";
        }
    }
}
