namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations {
    using Fennorix.BusinessLayer.Models.Configuration;
    using Fennorix.SAM.Mvc.Site.Properties;
    using Fennorix.SAM.ViewModels.Services;
    using Qframework.Web.Mvc;
    using Qframework.Web.Mvc.Models.CustomProperties;
    using Qframework.Web.Shared.Resources;
    using Qframework.Web.Shared.Resources.Fonts;
    using System;
    using System.Collections.Generic;
    using Fennorix.Common;
    using Qframework.Common;
    using Fennorix.SAM.ViewModels.Services.Response;
    using System.Web.Mvc;
    using Qframework.Web.Mvc.Models;
    
    
    /// <summary>
    /// Clase base del ViewModel de tipo FcmPushNotificationConfigurationPanel
    /// </summary>
    public abstract class FcmPushNotificationConfigurationPanel : SAMPanel {

        /// <summary>
        /// Orden de la pestaña. Suele utilizarse para asignar el atributo tabIndex de los campos de entrada y además durante el proceso de creación/configuración del Panel para establecer el orden en el que se deben visualizar los campos de entrada.
        ///Parámetro establecido por el programador.
        /// </summary>
        protected int tabOrder;
        
        private FcmPushNotificationConfigurationModel configuration;

        /// <summary>
        /// Constructor de la clase base del ViewModel de tipo FcmPushNotificationConfigurationPanel
        /// </summary>
        public FcmPushNotificationConfigurationPanel(FcmPushNotificationConfigurationModel configuration) {
            // The read-only name is NotificationSenderConfiguration formatted with the
            // FcmPushNotifications label. It is scoped InDetail only, unlike the editable fields,
            // which are InDetailAndEdit.
            this.AllowSave = true;
            
            // Grupo que incluye las propiedades del panel a visualizar en la cabecerad del mismo
            this.AddHeaderGroupName();
            
            // Grupo por defecto
            this.AddGeneralGroupName("tqnb4ukce");
            // Solo 1 propiedad en modo lectura
            this.AddNameProperty(string.Format(Fennorix.SAM.Mvc.Site.Properties.Resources.NotificationSenderConfiguration, Fennorix.SAM.Mvc.Site.Properties.Resources.FcmPushNotifications), Qframework.Common.ItemScope.InDetail);
            // This is assigned after the base setup calls. GetPanelProperties reads every field
            // from it, so a null configuration fails only when the properties are built.
            this.configuration = configuration;
        }

        /// <summary>
        /// Clase del icono a mostrar en la cabecera del Panel 32x32px.
        /// </summary>
        public override string HeaderIconClass {
            get {
                return "tqit42xse";
            }
        }
        
        /// <summary>
        /// Nombre de la propiedad cuyo valor se debe mostrar en la cabecera del panel es en la que estableceremos los datos que queremos mostrar en la cabecera del panel
        /// </summary>
        public override string HeaderPropertyName {
            get {
                return "ts1f5oozi";
            }
        }
        
        /// <summary>
        /// Método que crea y devuelve las propiedades del panel
        /// </summary>
        protected Dictionary<string, PropertyModel> GetPanelProperties() {
            // Each field takes the current tabOrder and then advances it, so tab order follows the
            // order of the Add calls. tabOrder is never reset here, so a second call continues the
            // numbering. Keys must be unique, because Dictionary.Add throws on a duplicate.
            int tabIndex;
            Dictionary<string, PropertyModel> properties = new Dictionary<string, PropertyModel>();
            // The five client fields all belong to group "txpj0hq8c" and are passed as stored,
            // with no default filled in for null or empty values.
            properties.Add("t046g66d4", PropertiesHelper.CreateProperty("t046g66d4", Fennorix.SAM.Mvc.Site.Properties.Resources.ProjectId+":", "txpj0hq8c", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.ProjectId /* System.String */));
            properties.Add("t2aa0gxbc", PropertiesHelper.CreateProperty("t2aa0gxbc", Fennorix.SAM.Mvc.Site.Properties.Resources.WebAPIKey+":", "txpj0hq8c", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.WebAPIKey /* System.String */));
            properties.Add("toszrt4se", PropertiesHelper.CreateProperty("toszrt4se", Fennorix.SAM.Mvc.Site.Properties.Resources.ApplicationId+":", "txpj0hq8c", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.AppId /* System.String */));
            properties.Add("t0y0glm71", PropertiesHelper.CreateProperty("t0y0glm71", Fennorix.SAM.Mvc.Site.Properties.Resources.MessagingSenderId+":", "txpj0hq8c", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.MessagingSenderId /* System.String */));
            properties.Add("thu9tabx0", PropertiesHelper.CreateProperty("thu9tabx0", Fennorix.SAM.Mvc.Site.Properties.Resources.AuthenticationDomain+":", "txpj0hq8c", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.AuthDomain /* System.String */));
            // The server configuration is a text area and sits alone in its own group, whose key
            // matches the property key.
            properties.Add("t1slr6622", PropertiesHelper.CreateTextAreaProperty("t1slr6622", Fennorix.SAM.Mvc.Site.Properties.Resources.ServerConfiguration+":", "t1slr6622", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.ServerConfiguration /* System.String */));
            return properties;
        }
        
        /// <summary>
        /// Método que crea y devuelve los grupos de propiedades del panel
        /// </summary>
        protected Dictionary<string, FormGroupModel> GetPanelGroups() {
            Dictionary<string, FormGroupModel> groups = new Dictionary<string, FormGroupModel>();
            // There are two sections: the client fields under the Client title, then the server
            // text area under the Server title.
            groups.Add("txpj0hq8c", new FormGroupModel(1, "txpj0hq8c", Fennorix.SAM.Mvc.Site.Properties.Resources.Client, true, true, true, true));
            groups.Add("t1slr6622", new FormGroupModel(2, "t1slr6622", Fennorix.SAM.Mvc.Site.Properties.Resources.Server, true, true, true, true));
            return groups;
        }
    }
}
