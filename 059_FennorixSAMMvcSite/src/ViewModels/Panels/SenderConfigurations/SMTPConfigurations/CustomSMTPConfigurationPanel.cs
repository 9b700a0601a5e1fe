/*
 * Builds the editable panel for a sender's own SMTP settings, mirroring the FCM custom panel. The
 * base SMTP panel is built from the wrapped configuration, and every property it defines is packed
 * into a properties container. That container is attached to a use-custom-configuration complex
 * checkbox. An Enabled checkbox and a hidden sender id are added to the basic group, and
 * ModuleName returns the SMTP tab key.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.SMTPConfigurations
{
    public class CustomSMTPConfigurationPanel : SMTPConfigurationPanel
    {
        /// <summary>
        /// If Configuration is not an SMTP model, the as cast passes null to the base constructor
        /// instead of throwing an invalid cast.
        /// </summary>
        public CustomSMTPConfigurationPanel(CustomSenderConfigurationModel configuration, bool usingCustomConfiguration) : base(configuration.Configuration as SMTPConfigurationModel)
        {
            this.PanelType = Qframework.Web.Mvc.Models.PanelType.Custom;
            this.AddGroup(SAMPropertiesHelper.GroupCustomConfiguration, 1, Qframework.Web.Mvc.Properties.Resources.Configuration, true, true, true, true);
            Dictionary<string, Qframework.Web.Mvc.Models.FormGroupModel> panelGroups = base.GetPanelGroups();

            // With tabOrder reset to 0, Enabled takes 0, the complex checkbox uses the literal 1,
            // the container takes 2 and the hidden id takes 3, so tabOrder ends at 4.
            this.tabOrder = 0;

            int i = this.tabOrder;
            this.tabOrder++;
            this.AddProperty(PropertiesHelper.CreateCheckBoxProperty(SAMPropertiesHelper.CheckCustomConfigurationEnabled, Qframework.Web.Mvc.Properties.Resources.Enabled, SAMPropertiesHelper.GroupBasic, i, ItemScope.ReadWrite, configuration.Enabled, string.Empty));
            // Bumping tabOrder here reserves slot 1 for the complex checkbox added further down.
            this.tabOrder++;

            Dictionary<string, Qframework.Web.Mvc.Models.CustomProperties.PropertyModel> properties = base.GetPanelProperties();
            
            List<Qframework.Web.Mvc.Models.CustomProperties.PropertyModel> listProperties = new List<Qframework.Web.Mvc.Models.CustomProperties.PropertyModel>();
            foreach (var property in properties)
            {
                listProperties.Add(property.Value);
            }

            // Every base SMTP property goes into this container in the custom configuration group,
            // together with the panel groups captured earlier.
            PropertiesContainerModel propertiesContainer = PropertiesHelper.CreatePropertiesContainerProperty(
                SAMPropertiesHelper.PropertiesContainer,
                string.Empty,
                SAMPropertiesHelper.GroupCustomConfiguration,
                this.tabOrder++,
                ItemScope.ReadWrite,
                listProperties,
                panelGroups);
            
            // The container is handed to the complex checkbox rather than added on its own, and
            // the box starts checked when usingCustomConfiguration is true.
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

            // The sender id is stored as text in a hidden basic-group field so the form keeps
            // track of which sender it edits.
            this.AddProperty(PropertiesHelper.CreateHiddenProperty(
                SAMPropertiesHelper.HiddenSenderId,
                SAMPropertiesHelper.GroupBasic,
                tabOrder++,
                configuration.SenderId.ToString(),
                string.Empty));
        }

        public override string ModuleName
        {
            get { return SAMPropertiesHelper.TabSMTPConfiguration;}
        }
    }
}
