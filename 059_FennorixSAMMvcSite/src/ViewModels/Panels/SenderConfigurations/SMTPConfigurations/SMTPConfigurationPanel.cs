/*
 * Builds the editable form for an SMTP sender configuration. The constructor turns saving on, adds
 * the header, the general group and a name property, and stores the model. Derived panels then
 * call GetPanelProperties for the field definitions and GetPanelGroups for the groups that hold
 * them. Each field's group id ("1" server, "2" login, "3" sender identity) matches a key in the
 * group dictionary.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;


namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.SMTPConfigurations
{

    public abstract class SMTPConfigurationPanel : SAMPanel
    {

        /// <summary>
        /// Shared tab counter: each field made in GetPanelProperties takes the current value and
        /// then increments it. Starting from 0, the eight fields get 0 to 7, and a second call
        /// continues from 8.
        /// </summary>
        protected int tabOrder;
        private SMTPConfigurationModel configuration;


        public SMTPConfigurationPanel(SMTPConfigurationModel configuration) : base()
        {
            AllowSave = true;
            AddHeaderGroupName();
            AddGeneralGroupName("1", true);
            AddNameProperty(string.Format(Resources.NotificationSenderConfiguration, Resources.SMTP), ItemScope.FirstChild, "1.0");
            // A null configuration is only caught when GetPanelProperties reads configuration.
            this.configuration = configuration;
        }


        public override string HeaderIconClass { get { return "smtp"; } }
        public override string HeaderPropertyName { get { return "Name"; } }

        protected Dictionary<string, PropertyModel> GetPanelProperties()
        {
            Dictionary<string, PropertyModel> properties = new Dictionary<string, PropertyModel>();

            properties.Add("Host", PropertiesHelper.CreateProperty("Host", Resources.Host + ":", "1", tabOrder++, ItemScope.MiddleChild, configuration.Host, string.Empty, string.Empty, string.Empty));
            // Port accepts 0 to 65535, the full TCP port range; the timeout below accepts 0 to
            // 10000.
            properties.Add("Port", PropertiesHelper.CreateNumericProperty("Port", Resources.Port + ":", "1", tabOrder++, ItemScope.MiddleChild, false, 0, 65535, configuration.Port));
            properties.Add("TimeOut", PropertiesHelper.CreateNumericProperty("TimeOut", Resources.Timeout + "(" + Resources.SecondsIndicator + ":", "1", tabOrder++, ItemScope.MiddleChild, false, 0, 10000, configuration.Timeout));
            properties.Add("EnableSsl", PropertiesHelper.CreateCheckBoxProperty("EnableSsl", Resources.EnableSSL, "1", tabOrder++, ItemScope.MiddleChild, configuration.EnableSsl));
            properties.Add("UserName", PropertiesHelper.CreateProperty("UserName", Qframework.Web.Mvc.Properties.Resources.User + ":", "2", tabOrder++, ItemScope.MiddleChild, configuration.UserName, string.Empty, string.Empty, string.Empty));

            // The stored password is never put in the form. Ten asterisks are shown only when a
            // user name exists; otherwise the field is empty.
            var propertyModel = PropertiesHelper.CreateProperty("Password", Qframework.Web.Mvc.Properties.Resources.Password + ":", "2", tabOrder++, ItemScope.MiddleChild, string.IsNullOrEmpty(configuration.UserName) ? string.Empty : "**********", string.Empty, string.Empty, string.Empty);
            // Setting autocomplete to off asks the browser not to fill in this field.
            propertyModel.HtmlAttributes = new Dictionary<string, object> { { "autocomplete", "off" } };
            properties.Add("Password", propertyModel);

            // This "Name" key holds SystemUserName and is the name given by HeaderPropertyName.
            properties.Add("Name", PropertiesHelper.CreateProperty("Name", Qframework.Web.Mvc.Properties.Resources.Name + ":", "3", tabOrder++, ItemScope.MiddleChild, configuration.SystemUserName, string.Empty, string.Empty, string.Empty));
            properties.Add("SystemEmail", PropertiesHelper.CreateProperty("SystemEmail", Resources.SystemEmail + ":", "3", tabOrder++, ItemScope.MiddleChild, configuration.SystemEmail, string.Empty, string.Empty, string.Empty));

            return properties;
        }

        protected Dictionary<string, FormGroupModel> GetPanelGroups()
        {
            Dictionary<string, FormGroupModel> formGroups = new Dictionary<string, FormGroupModel>();
            // Group "1" uses the literal "1" as its label, while groups "2" and "3" take labels
            // from resources; the first arguments 0, 1 and 2 set their order.
            formGroups.Add("1", new FormGroupModel(0, "1", "1", true, true, true, true));
            formGroups.Add("2", new FormGroupModel(1, "2", Resources.SMTPUser, true, true, true, true));
            formGroups.Add("3", new FormGroupModel(2, "3", Resources.SenderUser, true, true, true, true));
            return formGroups;
        }

    }

}
