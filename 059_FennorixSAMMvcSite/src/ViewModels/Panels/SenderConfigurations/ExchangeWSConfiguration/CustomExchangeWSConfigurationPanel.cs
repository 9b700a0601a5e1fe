/*
 * Builds the right-hand panel for a sender's custom Exchange WS configuration, reusing the groups
 * and properties that ExchangeWSConfigurationPanel builds. The inner configuration is passed to
 * the base class with an `as` cast, so anything other than an ExchangeWSConfigurationModel reaches
 * the base as null. All base properties are gathered into one container, which is attached to the
 * "UseCustomConfiguration" complex checkbox.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.ExchangeWSConfiguration
{
    /// <summary>
    /// Describes the Exchange WS panel model for customized sender configuration
    /// </summary>
    public class CustomExchangeWSConfigurationPanel : ExchangeWSConfigurationPanel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="CustomExchangeWSConfigurationPanel"/>
        /// </summary>
        /// <param name="configuration">The configuration to use to load the panel</param>
        /// <param name="usingCustomConfiguration">Indicates if the account is using custom configuration</param>
        public CustomExchangeWSConfigurationPanel(CustomSenderConfigurationModel configuration, bool usingCustomConfiguration) 
            : base(configuration.Configuration as ExchangeWSConfigurationModel)
        {
            this.PanelType = PanelType.Right;
            AddGroup("Configuration", 1, Qframework.Web.Mvc.Properties.Resources.Configuration);

            var panelGroups = GetPanelGroups();
            // This resets the inherited tabOrder field, so Enabled gets 0.
            tabOrder = 0;

            AddProperty(PropertiesHelper.CreateCheckBoxProperty("Enabled", Qframework.Web.Mvc.Properties.Resources.Enabled, "General", tabOrder++, ItemScope.Panel, configuration.Enabled, string.Empty));
            // Tab order 1 is skipped and kept for the UseCustomConfiguration checkbox, which
            // passes the literal 1. This leaves the container at 2 and senderId at 3.
            tabOrder++;

            var panelProperties = GetPanelProperties();
            List<PropertyModel> propertiesGroup = new List<PropertyModel>();
            // The base properties are copied in dictionary enumeration order and added only
            // through the container.
            foreach (KeyValuePair<string, PropertyModel> propertyItem in panelProperties)
            {
                propertiesGroup.Add(propertyItem.Value);
            }

            PropertiesContainerModel holderProperty = PropertiesHelper.CreatePropertiesContainerProperty("holderProperty", string.Empty, "Configuration", tabOrder++, ItemScope.Panel, propertiesGroup, panelGroups);
            AddProperty(PropertiesHelper.CreateComplexCheckBoxProperty("UseCustomConfiguration", Resources.UseCustomConfiguration, "Configuration", 1, ItemScope.Panel, false,
                                                                        usingCustomConfiguration, holderProperty));

            AddProperty(PropertiesHelper.CreateHiddenProperty("senderId", "General", tabOrder++, configuration.SenderId.ToString(), string.Empty));
            

        }

        /// <summary>
        /// This returns the same module name as DefaultExchangeWSConfigurationPanel.
        /// </summary>
        public override string ModuleName
        {
            get { return "modSenderConfig"; }
        }

        #endregion
    }
}
