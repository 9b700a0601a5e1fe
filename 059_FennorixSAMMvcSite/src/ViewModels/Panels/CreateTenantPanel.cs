/*
 * Builds the tenant-creation panel on top of TenantPanel by adding two groups, Administrator and
 * SystemConfiguration, and then ten input properties in a fixed order with increasing indexes. The
 * language combo box lists each code in SupportedLanguageOptions with a localized name. The
 * domain-type combo box lists two directory types, plus a local one on cloud installations. Every
 * display name gets a trailing "*". All properties use ItemScope.All except the virtual directory
 * name, which uses ItemScope.New.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Web.Mvc.UserInterface.GridSections;
using Qframework.Web.Shared.Resources;
using PropertiesHelper = Qframework.Web.Mvc.PropertiesHelper;
using Fennorix.BusinessLayer.Models;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Represents a create tenant panel.
    /// </summary>
    public class CreateTenantPanel : TenantPanel
    {
        /// <summary>
        /// This list sets the order of the language combo box. Each code here needs a matching case
        /// in GetLocalizedLanguageText, or constructing the panel throws
        /// ArgumentOutOfRangeException. The list is public, static and mutable, so any change to it
        /// affects every panel built afterwards.
        /// </summary>
        public static List<string> SupportedLanguageOptions = new List<string>
        {
            "en-US",
            "es-MX",
            "pt-BR"
        };

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateTenantPanel"/> class.
        /// </summary>
        /// <param name="tenantModel">The tenant model.</param>
        /// <param name="isReadOnly">Whether or not the panel is read only.</param>
        public CreateTenantPanel(TenantModel tenantModel, bool isReadOnly)
            : base(tenantModel, isReadOnly)
        {
            // The post-increments hand out consecutive indexes. The first property gets 6 and the
            // tenth gets 15, so inserting a property shifts the index of every one after it.
            var propertyIndex = 6;
            // Each property below names its group with the same resource string used here as the
            // group name. The two strings must stay identical, or the property will not land in
            // the intended group.
            this.AddGroup(Resources.Administrator, 1, Resources.Administrator, true, true, true, true);
            this.AddGroup(Resources.SystemConfiguration, 2, Resources.SystemConfiguration, true, true, true, true);

            this.AddProperty(
                PropertiesHelper.CreateProperty(
                Resources.lblOrganizationName,
                BusinessLayer.Models.Properties.Resources.OrganizationName + "*",
                 Resources.Administrator,
                propertyIndex++,
                ItemScope.All));
            // The items are built anew on each construction. An unsupported code in
            // SupportedLanguageOptions makes this call throw.
            this.AddProperty(
              PropertiesHelper.CreateComboBoxProperty(
                  Resources.lblOrganizationLanguage,
                  BusinessLayer.Models.Properties.Resources.Language + "*",
                  Resources.Administrator,
                  GetLocalizedLanguageListItems(),
                  propertyIndex++,
                  ItemScope.All));

            // The default selection is the time zone of the server running the site, not the
            // user's.
            this.AddProperty(
                PropertiesHelper.CreateTimeZoneCombobox(
                    "lblOrganizationTimeZone",
                    Qframework.Web.Shared.Resources.Properties.Resources.TimeZone + "*",
                    Resources.Administrator,
                    propertyIndex++,
                    ItemScope.All,
                    TimeZoneInfo.Local.Id.ToString()));

            // Each option's value is a DirectoryServicesType enum name. Whether the local option
            // appears depends on the installation type at the moment the panel is built.
            this.AddProperty(
                PropertiesHelper.CreateComboBoxProperty(
                    "securityProviderDomainType",
                    Resources.SecurityProviderDomainType + "*",
                    Resources.Administrator,
                    GetDomainTypeItems(),
                    propertyIndex++,
                    ItemScope.All));
            this.AddProperty(
                PropertiesHelper.CreateProperty(
                    "securityProviderDomain",
                    Qframework.Web.Mvc.Properties.Resources.NetBiosName + "*",
                    Resources.Administrator,
                    propertyIndex++,
                    ItemScope.All));

            this.AddProperty(
                PropertiesHelper.CreateProperty(
                    "lblAdministratorName",
                   BusinessLayer.Models.Properties.Resources.UserName + "*",
                    Resources.Administrator,
                    propertyIndex++,
                    ItemScope.All));

            this.AddProperty(
               PropertiesHelper.CreateProperty(
                   "lblAdministratorEmail",
                    Qframework.Common.Properties.Resources.Email + "*",
                   Resources.Administrator,
                   propertyIndex++,
                   ItemScope.All));

            this.AddProperty(
               PropertiesHelper.CreateProperty(
                   "lblAdministratorUserName",
                   BusinessLayer.Models.Properties.Resources.Login + "*",
                    Resources.Administrator,
                   propertyIndex++,
                   ItemScope.All));
            // This is the first property in the SystemConfiguration group. It also passes a
            // placeholder hint, which the Administrator properties above do not.
            this.AddProperty(
               PropertiesHelper.CreateProperty(
                   "lblWebServerName",
                    BusinessLayer.Models.Properties.Resources.WebServerName + "*",
                   Resources.SystemConfiguration,
                   propertyIndex++,
                   ItemScope.All,
                    placeHolder: Resources.WebServerNamePlaceholder));

            // This is the only property scoped to ItemScope.New; every other property uses
            // ItemScope.All.
            this.AddProperty(
               PropertiesHelper.CreateProperty(
                   "lblWebsiteVirtualDirectoryName",
                   BusinessLayer.Models.Properties.Resources.WebSiteVirtualDirectoryName + "*",
                   Resources.SystemConfiguration,
                   propertyIndex++,
                   ItemScope.New,
                   placeHolder: Resources.WebSiteVirtualDirectoryNamePlaceholder));
        }

        /// <summary>
        /// Gets the supported language options.
        /// </summary>
        /// <returns>Returns a list of SelectListItem.</returns>
        private List<SelectListItem> GetLocalizedLanguageListItems()
        {
            // Each code is mapped to its localized text, with the code itself kept as the value.
            // For example, "es-MX" becomes Text = Resources.Spanish and Value = "es-MX".
            var lstItems = SupportedLanguageOptions
                           .Select(languageCode => new SelectListItem
                           {
                               Text = GetLocalizedLanguageText(languageCode),
                               Value = languageCode
                           }).ToList();
            return lstItems;
        }

        /// <summary>
        /// Gets the Language name.
        /// </summary>
        /// <returns>Returns a string with the name of the language based on the ISO code.</returns>
        private string GetLocalizedLanguageText(string languageCode)
        {
            // The cases must match SupportedLanguageOptions exactly. Matching is an ordinal,
            // case-sensitive string comparison, so "en-us" would fall to the default.
            switch (languageCode)
            {
                case "en-US":
                    return Resources.English;

                case "es-MX":
                    return Resources.Spanish;

                case "pt-BR":
                    return Resources.Portuguese;

                default:
                    // An unknown code fails loudly here, so a language added to
                    // SupportedLanguageOptions without a case breaks the panel's constructor.
                    throw new ArgumentOutOfRangeException(nameof(languageCode));
            }
        }
        /// <summary>
        /// Gets the active directory items.
        /// </summary>
        /// <returns>Returns a list of SelectListItem.</returns>
        private List<SelectListItem> GetDomainTypeItems()
        {
            // The values come from the enum's ToString, which yields the member names "NTDomain"
            // and "GoogleDirectory". Renaming an enum member therefore changes the submitted
            // value.
            var lstItems = new List<SelectListItem>
            {
                new SelectListItem
                {
                    Text = Qframework.Common.Properties.Resources.NTDomain,
                    Value = DirectoryServicesType.NTDomain.ToString()
                },
                new SelectListItem
                {
                    Text = Qframework.Common.Properties.Resources.Google_Microsoft,
                    Value = DirectoryServicesType.GoogleDirectory.ToString()
                }
            };
            // On a cloud installation the local option is appended last, giving three items.
            // Otherwise the list keeps only the two directory types.
            if (InstallationManager.Instance.IsCloudInstallation())
            {
                lstItems.Add(new SelectListItem
                {
                    Text = Fennorix.Common.Properties.Resources.Fennorix,
                    Value = DirectoryServicesType.Local.ToString()
                });
            }
            return lstItems;
        }
        #endregion
    }
}
