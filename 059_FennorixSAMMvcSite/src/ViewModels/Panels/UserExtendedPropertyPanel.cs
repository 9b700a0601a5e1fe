/*
 * Shows one user extended property; the base gets the property and the user property title, and
 * this class sets the user module name and the shield header icon.
 */
using Fennorix.BusinessLayer.Models.Configuration;
namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    using Fennorix.Mvc.Site.Helpers;

    public class UserExtendedPropertyPanel : ExtendedPropertyPanel
    {
        public UserExtendedPropertyPanel(ExtendedPropertyModel extendedProperty)
            : base(extendedProperty, Fennorix.SAM.Mvc.Site.Properties.Resources.UserExtendedProperty)
        {
        }

        public override string ModuleName => UrlHelperExtension.UserModuleName;

        public override string HeaderIconClass => "user-shield";
    }
}
