using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.GARVAVIK.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// A security provider's properties: its name, directory type, domain names and, for Azure, its
    /// application.
    /// </summary>
    public class SecurityProviderViewModel : SimpleFormModel
    {
        public SecurityProviderViewModel(SecurityProviderModel securityProvider, List<SelectListItem> serviceTypes)
        {
            SecurityProvider = securityProvider;
            AllowSave = true;
            // The header shows the Name property, so a property of that name must stay in the
            // list.
            HeaderPropertyName = "Name";
            Groups.Add("General", new FormGroupModel(0, "General", Resources.General));
            // i gives each property its order, so the form shows them as added; insert a new
            // property where it should appear.
            int i = 0;
            // Hidden, so the id goes back with the form without being editable.
            Properties.Add(PropertiesHelper.CreateHiddenProperty("SecurityProviderId", "General", i++, securityProvider.SecurityProviderId.ToString()));
            Properties.Add(PropertiesHelper.CreateProperty("Name", Qframework.Web.Mvc.Properties.Resources.Name, "General", i++, ItemScope.Default, securityProvider.Name));
            // The selected value is ServiceType's ToString, so a serviceTypes Value must use that
            // text for it to show as chosen.
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("ServiceType", Resources.DirectoryServiceType, "General", serviceTypes, i++, ItemScope.Default, false, securityProvider.ServiceType.ToString()));
            Properties.Add(PropertiesHelper.CreateProperty("Fqdn", Resources.FQDN, "General", i++, ItemScope.Default, securityProvider.Fqdn));
            Properties.Add(PropertiesHelper.CreateProperty("NetBiosName", Qframework.Web.Mvc.Properties.Resources.NetBiosName, "General", i++, ItemScope.Default, securityProvider.NetBiosName));
            // ClientId and DirectoryId are nullable; a missing one is passed as null rather than
            // as a Guid text.
            Properties.Add(PropertiesHelper.CreateProperty("ClientId", Resources.ClientId, "General", i++, ItemScope.Default, securityProvider.ClientId?.ToString()));
            Properties.Add(PropertiesHelper.CreateProperty("DirectoryId", Resources.DirectoryId, "General", i++, ItemScope.Default, securityProvider.DirectoryId?.ToString()));
            Properties.Add(PropertiesHelper.CreateProperty("AuthorityAudience", Resources.AuthorityAudience, "General", i++, ItemScope.Default, securityProvider.AuthorityAudience));
            ModuleName = "GARVAVIKSecurityProvider";
        }

        /// <summary>
        /// The provider the form shows; its directory settings (AdditionalInfo) are posted with it.
        /// </summary>
        public SecurityProviderModel SecurityProvider { get; }
    }
}
