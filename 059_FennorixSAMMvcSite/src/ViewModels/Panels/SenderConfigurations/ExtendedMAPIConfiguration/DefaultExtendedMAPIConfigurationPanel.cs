/*
 * Builds the shared, non-sender-specific Extended MAPI panel from the base panel's groups and
 * properties, adding them directly rather than nesting them. AllowedSendersGroup is left out, and
 * every property except the two plugin keys is limited to admin scope.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.ExtendedMAPIConfiguration
{
    public class DefaultExtendedMAPIConfigurationPanel : ExtendedMAPIConfigurationPanel
    {
        public DefaultExtendedMAPIConfigurationPanel(ExtendedMAPIConfigurationModel configuration)
            : base(configuration)
        {
            PanelType = PanelType.GenericData;

            var groups = GetPanelGroups();
            groups.Remove("AllowedSendersGroup");         

			foreach (var group in groups)
                Groups.Add(group.Key, group.Value);
			
			tabOrder = 0;
            var properties = GetPanelProperties();
            foreach (var property in properties)
            {
                // Keys planPlugin and isdbPlugin keep the scope the base gave them. Any other
                // property, for example a Writeable one, becomes Admin.
                if (!property.Key.Equals("planPlugin") && !property.Key.Equals("isdbPlugin"))
                    property.Value.Scope = ItemScope.Admin;

                Properties.Add(property.Value);
            }
        }


        public override string ModuleName => "DefaultExtendedMAPIConfigurationPanel";
    }
}
