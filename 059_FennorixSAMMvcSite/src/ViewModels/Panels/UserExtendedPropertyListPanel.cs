using Fennorix.Mvc.Site.Helpers;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Resources;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class UserExtendedPropertyListPanel : ExtendedPropertyListPanel
    {
        /// <summary>
        /// Ties the list to the user module.
        /// </summary>
        public override string ModuleName => UrlHelperExtension.UserModuleName;

        /// <summary>
        /// Deletion posts to the User controller's DeleteExtendedProperty action.
        /// </summary>
        protected override string GetDeleteUrl() => Urls.Action<User>("DeleteExtendedProperty");
    }
}
