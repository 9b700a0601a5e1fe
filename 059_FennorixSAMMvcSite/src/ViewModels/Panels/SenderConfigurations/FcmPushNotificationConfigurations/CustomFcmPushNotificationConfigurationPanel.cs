/*
 * Builds the editable form panel for a sender's own FCM push settings. The base panel is built
 * from the wrapped configuration, and its groups and properties are then read back and nested
 * inside a properties container. That container becomes the payload of a use-custom-configuration
 * complex checkbox. An Enabled checkbox and a hidden sender id sit in the basic group beside it,
 * and ModuleName returns the FCM configuration tab key.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.FcmPushNotificationConfigurations
{
    public class CustomFcmPushNotificationConfigurationPanel : FcmPushNotificationConfigurationPanel
    {
        /// <summary>
        /// The as cast yields null instead of throwing when Configuration holds some other model
        /// type, and that null is what the base constructor then receives.
        /// </summary>
        public CustomFcmPushNotificationConfigurationPanel(CustomSenderConfigurationModel configuration, bool usingCustomConfiguration) : base(configuration.Configuration as FcmPushNotificationConfigurationModel)
        {
            this.PanelType = Qframework.Web.Mvc.Models.PanelType.Custom;
            this.AddGroup(SAMPropertiesHelper.GroupCustomConfiguration, 1, Qframework.Web.Mvc.Properties.Resources.Configuration, true, true, true, true);
            Dictionary<string, Qframework.Web.Mvc.Models.FormGroupModel> panelGroups = base.GetPanelGroups();

            // Tab order restarts at zero so the sequence is fixed: Enabled gets 0, the complex
            // checkbox takes the literal 1, the container gets 2 (tabOrder goes to 3) and the
            // hidden sender id gets 3, leaving tabOrder at 4.
            this.tabOrder = 0;

            int i = this.tabOrder;
            this.tabOrder++;
            this.AddProperty(PropertiesHelper.CreateCheckBoxProperty(SAMPropertiesHelper.CheckCustomConfigurationEnabled, Qframework.Web.Mvc.Properties.Resources.Enabled, SAMPropertiesHelper.GroupBasic, i, ItemScope.ReadWrite, configuration.Enabled, string.Empty));
            // This second increment leaves slot 1 free, which the complex checkbox below claims
            // with a literal.
            this.tabOrder++;

            Dictionary<string, Qframework.Web.Mvc.Models.CustomProperties.PropertyModel> properties = base.GetPanelProperties();
            
            // The values are copied into the list in the dictionary's enumeration order, and the
            // container receives them in that order.
            List<Qframework.Web.Mvc.Models.CustomProperties.PropertyModel> listProperties = new List<Qframework.Web.Mvc.Models.CustomProperties.PropertyModel>();
            foreach (var property in properties)
            {
                listProperties.Add(property.Value);
            }

            // The container groups every base property under the custom configuration group, using
            // the group dictionary read above, so the base form is shown as one nested block.
            PropertiesContainerModel propertiesContainer = PropertiesHelper.CreatePropertiesContainerProperty(
                SAMPropertiesHelper.PropertiesContainer,
                string.Empty,
                SAMPropertiesHelper.GroupCustomConfiguration,
                this.tabOrder++,
                ItemScope.ReadWrite,
                listProperties,
                panelGroups);

            // The checked state comes from usingCustomConfiguration, and the container built above
            // travels inside this checkbox rather than being added to the panel directly.
            this.AddProperty(PropertiesHelper.CreateComplexCheckBoxProperty(
                SAMPropertiesHelper.CheckUseCustomConfiguration,
                Resources.UseCustomConfiguration,
                SAMPropertiesHelper.GroupCustomConfiguration,
                1,
                ItemScope.ReadWrite,
                false,
                usingCustomConfiguration,
                propertiesContainer,
                true,
                false));

            // SenderId is written as a string into a hidden property in the basic group, so the
            // rendered form carries the sender it belongs to.
            this.AddProperty(PropertiesHelper.CreateHiddenProperty(
                SAMPropertiesHelper.HiddenSenderId,
                SAMPropertiesHelper.GroupBasic,
                tabOrder++,
                configuration.SenderId.ToString(),
                string.Empty));
        }

        public override string ModuleName
        {
            get { return SAMPropertiesHelper.TabFcmPushNotificationConfiguration; }
        }
    }
}
