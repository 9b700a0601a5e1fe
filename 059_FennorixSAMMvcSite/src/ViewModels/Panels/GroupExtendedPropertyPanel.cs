/*
 * Group version of ExtendedPropertyPanel: it builds the same properties through the base
 * constructor and only overrides the module name and the header icon classes.
 */
using Fennorix.BusinessLayer.Models.Configuration;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class GroupExtendedPropertyPanel : ExtendedPropertyPanel
    {
        public GroupExtendedPropertyPanel(ExtendedPropertyModel extendedProperty, string panelTitle)
            : base(extendedProperty, panelTitle)
        {
        }

        public override string ModuleName
        {
            get
            {
                return "GroupExtendedPropertyPanel";
            }
        }

        public override string HeaderIconClass
        {
            get
            {
                return "fa fa-users";
            }
        }
    }
}
