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
    /// Clase base del ViewModel de tipo ExtendedMAPIConfigurationPanel
    /// </summary>
    public abstract class ExtendedMAPIConfigurationPanel : SAMPanel {

        /// <summary>
        /// Orden de la pestaña. Suele utilizarse para asignar el atributo tabIndex de los campos de entrada y además durante el proceso de creación/configuración del Panel para establecer el orden en el que se deben visualizar los campos de entrada.
        ///Parámetro establecido por el programador.
        /// </summary>
        protected int tabOrder;
        
        private ExtendedMAPIConfigurationModel configuration;

        /// <summary>
        /// Constructor de la clase base del ViewModel de tipo ExtendedMAPIConfigurationPanel
        /// </summary>
        public ExtendedMAPIConfigurationPanel(ExtendedMAPIConfigurationModel configuration) {
            // The read-only name is NotificationSenderConfiguration formatted with the
            // ExtendedMAPI label. It is scoped InDetail only, unlike the editable fields, which
            // are InDetailAndEdit.
            this.AllowSave = true;
            
            // Grupo que incluye las propiedades del panel a visualizar en la cabecerad del mismo
            this.AddHeaderGroupName();
            
            // Grupo por defecto
            this.AddGeneralGroupName("tqnb4ukce");
            // Solo 1 propiedad en modo lectura
            this.AddNameProperty(string.Format(Fennorix.SAM.Mvc.Site.Properties.Resources.NotificationSenderConfiguration, Fennorix.SAM.Mvc.Site.Properties.Resources.ExtendedMAPI), Qframework.Common.ItemScope.InDetail);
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
            properties.Add("tjwtif5dk", PropertiesHelper.CreateProperty("tjwtif5dk", Fennorix.SAM.Mvc.Site.Properties.Resources.ServerName+":", "tqnb4ukce", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.ServerName /* System.String */));
            properties.Add("t7h8r6mmk", PropertiesHelper.CreateProperty("t7h8r6mmk", Fennorix.SAM.Mvc.Site.Properties.Resources.Mailbox+":", "tqnb4ukce", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.Mailbox /* System.String */));
            // This uses the same key and the same "IPM.Note" default for a null or empty value as
            // the Exchange panel's message class field.
            properties.Add("tr8vlj44s", PropertiesHelper.CreateProperty("tr8vlj44s", Fennorix.SAM.Mvc.Site.Properties.Resources.MessageClass+":", "tqnb4ukce", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, string.IsNullOrEmpty(this.configuration.MessageClass) ? "IPM.Note" : this.configuration.MessageClass /* System.String */));
            properties.Add("tofyvg9u1", PropertiesHelper.CreateProperty("tofyvg9u1", Qframework.Web.Mvc.Properties.Resources.Name+":", "t5so5f7ac", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.ProfileName /* System.String */));
            // The mask depends on ProfileName, not on any password value. A named profile shows a
            // fixed mask and no profile shows an empty field, so the stored password never reaches
            // the page.
            Qframework.Web.Mvc.Models.CustomProperties.PropertyModel oPropTxd9as4p = PropertiesHelper.CreateProperty("txd9as4p", Qframework.Web.Mvc.Properties.Resources.Password+":", "t5so5f7ac", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, string.IsNullOrEmpty(this.configuration.ProfileName) ? string.Empty : "-+-+-+-+-+-+-+-+-+" /* System.String */);
            oPropTxd9as4p.HtmlAttributes = new Dictionary<string, object>() {
					{ "data-passwordlength", "9"}};
            properties.Add("txd9as4p", oPropTxd9as4p);
            return properties;
        }
        
        /// <summary>
        /// Método que crea y devuelve los grupos de propiedades del panel
        /// </summary>
        protected Dictionary<string, FormGroupModel> GetPanelGroups() {
            Dictionary<string, FormGroupModel> groups = new Dictionary<string, FormGroupModel>();
            // The profile name and password go in "t5so5f7ac"; server, mailbox and message class
            // stay in "tqnb4ukce".
            groups.Add("tqnb4ukce", new FormGroupModel(0, "tqnb4ukce", "tqnb4ukce", true, true, true, true));
            groups.Add("t5so5f7ac", new FormGroupModel(1, "t5so5f7ac", Fennorix.SAM.Mvc.Site.Properties.Resources.Profile, true, true, true, true));
            return groups;
        }
    }
}
