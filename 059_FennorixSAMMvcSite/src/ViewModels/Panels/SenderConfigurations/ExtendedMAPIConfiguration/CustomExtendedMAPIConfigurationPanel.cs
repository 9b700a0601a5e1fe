/*
 * Builds the per-sender form of the Extended MAPI settings panel. The base panel's groups and
 * properties are not added directly. Instead they are wrapped in one container property that sits
 * under a "use custom configuration" checkbox, so they appear as that checkbox's nested content.
 * An Enabled checkbox and a hidden SenderId field are placed in AllowedSendersGroup beside it.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;
using FrameworkResources = Qframework.Web.Mvc.Properties.Resources;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.ExtendedMAPIConfiguration
{
    public class CustomExtendedMAPIConfigurationPanel : ExtendedMAPIConfigurationPanel
    {
        /// <summary>
        /// The as-cast passes the base null when the wrapped configuration is not an
        /// ExtendedMAPIConfigurationModel.
        /// </summary>
        public CustomExtendedMAPIConfigurationPanel(CustomSenderConfigurationModel configuration, bool usingCustomConfiguration)
            : base(configuration.Configuration as ExtendedMAPIConfigurationModel)
        {
            PanelType = PanelType.CustomData;
            AddGroup("ExtendedMAPIConfigurationGroup", 1, FrameworkResources.Configuration, true, true, true, true);

            var groups = GetPanelGroups();

            tabOrder = 0;
            // With tabOrder reset to 0, Enabled takes tab 0. The extra increment on the next line
            // skips 1, so the container takes 2 and SenderId takes 3.
            AddProperty(PropertiesHelper.CreateCheckBoxProperty("Enabled", FrameworkResources.Enabled, "AllowedSendersGroup", tabOrder++, ItemScope.Writeable, configuration.Enabled, string.Empty));
            tabOrder++;

            var customProperties = GetPanelProperties();

            var customConfigurationProperty = ((PropertyModel)PropertiesHelper.CreatePropertiesContainerProperty("", "", "ExtendedMAPIConfigurationGroup", tabOrder++, ItemScope.Writeable, new List<PropertyModel>(customProperties.Values), groups));
            // This checkbox uses a literal tab 1, the slot skipped above, and starts checked or
            // unchecked from usingCustomConfiguration.
            var property = PropertiesHelper.CreateComplexCheckBoxProperty("UseCustomConfigurationProperty", Resources.UseCustomConfiguration, "ExtendedMAPIConfigurationGroup", 1, ItemScope.Writeable, false, usingCustomConfiguration, customConfigurationProperty, true, false);
            AddProperty(property);

            AddProperty(PropertiesHelper.CreateHiddenProperty("SenderId", "AllowedSendersGroup", tabOrder++, configuration.SenderId.ToString(), string.Empty));
        }


        public override string ModuleName => "CustomExtendedMAPIConfigurationPanel";
    }
}
