/*
 * Group version of the extended-property list panel. It passes the group-properties title and the
 * history-view flag to the base constructor. It then supplies its own module name and a delete URL
 * template with two composite-format placeholders, key first and h second.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Site.Properties;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class GroupExtendedPropertyListPanel : ExtendedPropertyListPanel
    {
        public GroupExtendedPropertyListPanel(List<ExtendedPropertyModel> customProperties, bool userCanViewHistory)
            : base(customProperties, Fennorix.SAM.Mvc.Site.Properties.Resources.GroupExtendedProperties, userCanViewHistory)
        {
        }

        public override string ModuleName
        {
            get
            {
                return "GroupExtensions";
            }
        }

        protected override string GetDeleteUrl()
        {
            return "/SAM/Group/DeleteExtendedProperty?key={0}&h={1}";
        }
    }
}
