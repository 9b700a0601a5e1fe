/*
 * Builds the right-side edit form for a notification sender, filling every field from the given
 * NotificationSenderModel. The constructor registers the header and general groups and the name
 * property, then adds properties in a fixed sequence, numbering each with a running tab order. The
 * sender type combo and its configure button are not added on their own; they go into a properties
 * container. The combo and checkbox-list options come from enum names through three private
 * helpers, and their selected values are enum names as well. Hidden fields carry the custom
 * configuration and the sender id.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Qframework.Web.Mvc;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Describes the model associated to the notification sender panel
    /// </summary>
    public class NotificationSenderPanel : SAMPanel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="NotificationSenderPanel"/>
        /// </summary>
        /// <param name="notificationSender">The notification sender</param>
        public NotificationSenderPanel(NotificationSenderModel notificationSender)
        {
            //Must allow to save
            AllowSave = true;
            PanelType = PanelType.Right;

            // AddNameProperty places the title property in the Header group, so that group is
            // registered before the name is added.
            AddHeaderGroupName();
            // The constant "General" is passed as the group's description as well as being its
            // key.
            AddGeneralGroupName(GeneralGroupName);
            AddNameProperty(notificationSender.ServiceName);

            //Adds the configuration propertyGroup
            AddGroup(Resources.Configuration, 1, Fennorix.SAM.Mvc.Site.Properties.Resources.FennorixNotificationSender);

            // Each visible property takes tabOrder++, so Enabled gets 1, the type combo 2, the
            // configure button 3 and the container 4, and so on up to Timeout at 12.
            int tabOrder = 1;
            AddProperty(PropertiesHelper.CreateCheckBoxProperty(Resources.Enabled, Qframework.Web.Mvc.Properties.Resources.Enabled, GeneralGroupName, tabOrder++, ItemScope.Panel, notificationSender.Enabled, string.Empty));
            // The selected value is the enum name of Type, which matches a Value produced by
            // GetSenderTypeList. This property is added only through the container below.
            var senderTypeProperty = PropertiesHelper.CreateComboBoxProperty(Resources.Type, string.Empty, Resources.Configuration, GetSenderTypeList(), tabOrder++, ItemScope.All, false, notificationSender.Type.ToString(), string.Empty, string.Empty);

            #region  Custom button tab configuration property

            // The button has a cog icon and no text, so its Title is the only label it carries.
            // Its Id matches the property name given on the next button call.
            List<CommandButtonItem> testButtonItemList = new List<CommandButtonItem>();
            testButtonItemList.Add(new CommandButtonItem()
            {
                Class = "fa fa-cog",
                Text = string.Empty,
                Title = Resources.Configure,
                Id = "ConfigureSenderTypeButton"
            });
            // This button is also added only through the container, next to the type combo.
            var tabConfigurationProperty = PropertiesHelper.CreateButtonProperty("ConfigureSenderTypeButton", string.Empty, Resources.Configuration, testButtonItemList, tabOrder++, ItemScope.Panel, "normalField", "ConfigureSenderTypeButton");

            #endregion

            #region Grouping tab properties

            // Both the type combo and the button are placed in the Resources.Configuration group,
            // so the container needs a group definition under that key to lay them out.
            Dictionary<string, FormGroupModel> tabPropertyGroups = new Dictionary<string, FormGroupModel>();
            tabPropertyGroups.Add(Resources.Configuration, new FormGroupModel(0, Resources.Configuration, string.Empty));

            // The container sits in the General group with the label "Type:" and shows the combo
            // and the configure button together.
            var senderConfigurationContainer = PropertiesHelper.CreatePropertiesContainerProperty("senderConfigurationContainer", 
                Qframework.Web.Mvc.Properties.Resources.Type + $@":",
                GeneralGroupName,
                tabOrder++,
                ItemScope.Panel,
                new List<PropertyModel>() { senderTypeProperty, tabConfigurationProperty },
                tabPropertyGroups);

            #endregion

            AddProperty(senderConfigurationContainer);

            // A null AllowedMailFormat stays null, so no box is pre-checked. Otherwise each format
            // becomes its enum name, which matches the Values from GetMailFormatsList.
            List<string> mailFormats = notificationSender.AllowedMailFormat != null ?
                                    notificationSender.AllowedMailFormat.Select(e => e.ToString()).ToList() : null;

            var mailFormatSelector = PropertiesHelper.CreateCheckBoxListProperty("mailFormatsCheckBoxes", $@"{Resources.MailFormats}:", 
                GeneralGroupName, GetMailFormatsList(), tabOrder++, ItemScope.Panel, mailFormats, string.Empty);

            mailFormatSelector.ContainerCssClasses = "double-column-li";

            AddProperty(mailFormatSelector);

            AddProperty(PropertiesHelper.CreateCheckBoxProperty("notifyOutsideCheckBox", Resources.UseToNotifyPeopleOutsideTheOrganization, GeneralGroupName, tabOrder++, ItemScope.Panel, notificationSender.UseForExternalNotifications, string.Empty));

            AddProperty(PropertiesHelper.CreateProperty(Resources.ServerLocation, $@"{Resources.ServerLocation}:", Resources.Configuration, tabOrder++, ItemScope.All, notificationSender.ServerLocation, string.Empty, string.Empty, string.Empty));
            AddProperty(PropertiesHelper.CreateComboBoxProperty(Resources.Protocol, $@"{Resources.Protocol}:", Resources.Configuration, GetProtocolsList(), tabOrder++, ItemScope.All, false, notificationSender.Protocol.ToString(), string.Empty, string.Empty));
            // When ServiceConfiguration is set, the direct cast throws InvalidCastException if it
            // is not a MessageQueueConfigurationModel. When it is null, the field is left empty.
            AddProperty(PropertiesHelper.CreateTextAreaProperty(Resources.ConnectionString, $@"{Resources.ConnectionString}:", Resources.Configuration, tabOrder++, ItemScope.Panel, notificationSender.ServiceConfiguration == null ? string.Empty : ((MessageQueueConfigurationModel)notificationSender.ServiceConfiguration).ServerConnectionString, string.Empty));
            AddProperty(PropertiesHelper.CreateProperty(Resources.Queue, $@"{Resources.QueueName}:", Resources.Configuration, tabOrder++, ItemScope.Panel, notificationSender.ServiceConfiguration == null ? string.Empty : ((MessageQueueConfigurationModel)notificationSender.ServiceConfiguration).QueueName, string.Empty, string.Empty, string.Empty));

            int minPort = 0;
            int maxPort = 65535;
            // The port is bounded to 0–65535, the full TCP/UDP port range.
            AddProperty(PropertiesHelper.CreateNumericProperty(Resources.Port, $@"{Resources.Port}:", Resources.Configuration, tabOrder++, ItemScope.All, 0, minPort, maxPort, notificationSender.ConnectionPort, string.Empty, " "));

            int minTimeout = 0;
            int maxTimeout = 10000;
            // The label shows the timeout in seconds, and the value is limited to 0–10000.
            AddProperty(PropertiesHelper.CreateNumericProperty(Resources.Timeout, $@"{Resources.Timeout} ({Resources.SecondsIndicator}):", Resources.Configuration, tabOrder++, ItemScope.Panel, 0, minTimeout, maxTimeout, notificationSender.Timeout, string.Empty, " "));

            #region Hidden Exchange 

            // The hidden properties use tab order 0 because they are never focused.
            AddProperty(PropertiesHelper.CreateHiddenProperty("senderConfigurationValue", GeneralGroupName, 0, notificationSender.CustomConfig  , string.Empty));

            #endregion

            AddProperty(PropertiesHelper.CreateHiddenProperty("senderIdValue", GeneralGroupName, 0, notificationSender.Id.ToString(), string.Empty));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the module name
        /// </summary>
        public override string ModuleName
        {
            get { return "modNotificationSender"; }
        }

        /// <summary>
        /// Gets the name of the header property
        /// </summary>
        public override string HeaderPropertyName
        {
            // AddNameProperty uses this as the property name of the title field in the header.
            get { return "headerTitle"; }
        }

        /// <summary>
        /// Gets the identifier of the icon of header property
        /// </summary>
        public override string HeaderIconClass
        {
            get { return "panelHeaderIcon notificationSender"; }
        }

        /// <summary>
        /// Returns a list of sender type that can be used for the dropdrow in modal view
        /// </summary>
        /// <returns></returns>
        private List<SelectListItem> GetSenderTypeList()
        {
            // The option Value is the raw enum name, and the display Text is looked up in the
            // site's resources.
            string[] senderTypes = Enum.GetNames(typeof(SenderType));
            return senderTypes.Select(e => new SelectListItem { Text = GlobalizationHelper.GetFriendlyName(e, Fennorix.SAM.Mvc.Site.Properties.Resources.ResourceManager), Value = e }).ToList();
        }

        /// <summary>
        /// Returns a list of mail formats that can be used for the dropdrow in modal view
        /// </summary>
        /// <returns></returns>
        private List<SelectListItem> GetMailFormatsList()
        {
            // Unlike the other two lists, the friendly names here come from the Qframework
            // resource manager.
            string[] mailFormats = Enum.GetNames(typeof(MailFormat));
            return mailFormats.Select(e => new SelectListItem { Text = GlobalizationHelper.GetFriendlyName(e, Qframework.Web.Mvc.Properties.Resources.ResourceManager), Value = e }).ToList();
        }

        /// <summary>
        /// Returns a list of protocols that can be used for the dropdrow in modal view
        /// </summary>
        /// <returns></returns>
        private List<SelectListItem> GetProtocolsList()
        {
            string[] protocols = Enum.GetNames(typeof(ConnectionProtocol));
            List<SelectListItem> protocolItems = protocols.Select(e => new SelectListItem { Text = GlobalizationHelper.GetFriendlyName(e, Fennorix.SAM.Mvc.Site.Properties.Resources.ResourceManager), Value = e }).ToList();
            //Remove this option only for On Premise installations
            if (InstallationManager.Instance.IsOnPremiseInstallation())
            {
                // This matches on the Value string, so only the item whose name equals
                // ConnectionProtocol.All is dropped.
                protocolItems.RemoveAll(item => item.Value == ConnectionProtocol.All.ToString());
            }

            return protocolItems;
        }

        #endregion
    }
}
