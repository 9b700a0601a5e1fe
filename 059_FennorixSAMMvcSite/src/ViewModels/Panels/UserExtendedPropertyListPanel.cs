/*
 * Specializes the extended property list for users: the base gets the properties, the user
 * properties title and the history flag, and deletes go to the User controller's
 * DeleteExtendedProperty action.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Mvc.Site.Helpers;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class UserExtendedPropertyListPanel : ExtendedPropertyListPanel
    {
        public UserExtendedPropertyListPanel(List<ExtendedPropertyModel> customProperties, bool userCanViewHistory)
            : base(customProperties, Fennorix.SAM.Mvc.Site.Properties.Resources.UserExtendedProperties, userCanViewHistory)
        {
        }

        public override string ModuleName => UrlHelperExtension.UserModuleName;

        protected override string GetDeleteUrl() => Urls.Action<User>("DeleteExtendedProperty");
    }
}
