using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.ExchangeWSConfiguration
{
    /// <summary>
    /// Describes the Exchange WS panel model for the default modal view
    /// </summary>
    public class DefaultExchangeWSConfigurationPanel : ExchangeWSConfigurationPanel
    {

        #region Constructors

        /// <summary>
        /// Initialized a new instance of <see cref="DefaultExchangeWSConfigurationPanel"/>
        /// </summary>
        /// <param name="configuration">The exchange configuration</param>
        public DefaultExchangeWSConfigurationPanel(ExchangeWSConfigurationModel configuration)
            : base(configuration)
        {
            // Modal type shows these fields in a dialog rather than a side panel.
            this.PanelType = PanelType.Modal;

            var panelGroups = GetPanelGroups();
            // General is dropped because the modal shows only the configuration groups.
            panelGroups.Remove("General");

            foreach(var groupItem in panelGroups)
            {
                Groups.Add(groupItem.Key, groupItem.Value);
            }

            // Resets the inherited tab order before the properties are added.
            tabOrder = 0;
            var panelProperties = GetPanelProperties();
            foreach(KeyValuePair<string, PropertyModel> propertyItem in panelProperties)
            {
                //Change property scope for those that belongs to the same entity
                if (!propertyItem.Key.Equals("Name") && !propertyItem.Key.Equals("entityDescription") && !propertyItem.Key.Equals("id"))
                {
                    propertyItem.Value.Scope = ItemScope.All;
                }

                Properties.Add(propertyItem.Value);
            }
        }

        /// <summary>
        /// Gets the name of the module for the panel
        /// </summary>
        public override string ModuleName
        {
            get { return "modSenderConfig"; }
        }

        #endregion

    }
}
