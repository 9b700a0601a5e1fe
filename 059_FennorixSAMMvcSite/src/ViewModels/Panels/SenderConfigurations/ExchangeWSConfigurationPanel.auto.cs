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
    using System.Linq;
    using Qframework.Web.Mvc.Models;
    
    
    /// <summary>
    /// Clase base del ViewModel de tipo ExchangeWSConfigurationPanel
    /// </summary>
    public abstract class ExchangeWSConfigurationPanel : SAMPanel {

        /// <summary>
        /// Orden de la pestaña. Suele utilizarse para asignar el atributo tabIndex de los campos de entrada y además durante el proceso de creación/configuración del Panel para establecer el orden en el que se deben visualizar los campos de entrada.
        ///Parámetro establecido por el programador.
        /// </summary>
        protected int tabOrder;
        
        private ExchangeWSConfigurationModel configuration;

        /// <summary>
        /// Constructor de la clase base del ViewModel de tipo ExchangeWSConfigurationPanel
        /// </summary>
        public ExchangeWSConfigurationPanel(ExchangeWSConfigurationModel configuration) {
            // The read-only name is NotificationSenderConfiguration formatted with the ExchangeWS
            // label. It is scoped InDetail only, unlike the editable fields, which are
            // InDetailAndEdit.
            this.AllowSave = true;
            
            // Grupo que incluye las propiedades del panel a visualizar en la cabecerad del mismo
            this.AddHeaderGroupName();
            
            // Grupo por defecto
            this.AddGeneralGroupName("tqnb4ukce");
            // Solo 1 propiedad en modo lectura
            this.AddNameProperty(string.Format(Fennorix.SAM.Mvc.Site.Properties.Resources.NotificationSenderConfiguration, Fennorix.SAM.Mvc.Site.Properties.Resources.ExchangeWS), Qframework.Common.ItemScope.InDetail);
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
            properties.Add("t9xdt9ey6", PropertiesHelper.CreateProperty("t9xdt9ey6", Qframework.Web.Mvc.Properties.Resources.Url+":", "tqnb4ukce", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.Url /* System.String */));
            properties.Add("twuh5paka", PropertiesHelper.CreateComboBoxProperty("twuh5paka", Fennorix.SAM.Mvc.Site.Properties.Resources.ExchangeVersion+":", "tqnb4ukce", this.LoadTipoConfiguracionComboData(), tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, false, this.configuration.ExchangeVersion /* Qframework.Common.ExchangeVersion */));
            // A null or empty message class is shown as "IPM.Note", the MAPI class of an ordinary
            // email message.
            properties.Add("tr8vlj44s", PropertiesHelper.CreateProperty("tr8vlj44s", Fennorix.SAM.Mvc.Site.Properties.Resources.MessageClass+":", "tqnb4ukce", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, string.IsNullOrEmpty(this.configuration.MessageClass) ? "IPM.Note" : this.configuration.MessageClass /* System.String */));
            properties.Add("tlh2civ2h", PropertiesHelper.CreateProperty("tlh2civ2h", Qframework.Web.Mvc.Properties.Resources.User+":", "tcbxjir8u", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.UserName /* System.String */));
            // The stored password never reaches the page. When a user name exists, a fixed mask is
            // shown; when it is empty, the field is empty too.
            Qframework.Web.Mvc.Models.CustomProperties.PropertyModel oPropTFNT3WFW = PropertiesHelper.CreateProperty("tfnt3wfw", Qframework.Web.Mvc.Properties.Resources.Password+":", "tcbxjir8u", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, string.IsNullOrEmpty(this.configuration.UserName) ? string.Empty : "-+-+-+-+-+-+-+-+-+" /* System.String */);
            oPropTFNT3WFW.HtmlAttributes = new Dictionary<string, object>() {
					{ "data-passwordlength", "9"}};
            properties.Add("tfnt3wfw", oPropTFNT3WFW);
            properties.Add("tiqozs66p", PropertiesHelper.CreateProperty("tiqozs66p", Fennorix.SAM.Mvc.Site.Properties.Resources.SystemEmail+":", "txpj0hq8c", tabIndex = this.tabOrder++, Qframework.Common.ItemScope.InDetailAndEdit, this.configuration.SystemEmail /* System.String */));
            return properties;
        }
        
        /// <summary>
        /// Método que crea y devuelve los grupos de propiedades del panel
        /// </summary>
        protected Dictionary<string, FormGroupModel> GetPanelGroups() {
            Dictionary<string, FormGroupModel> groups = new Dictionary<string, FormGroupModel>();
            // The third argument of each property names one of these keys. The general group also
            // uses its key as its title.
            groups.Add("tqnb4ukce", new FormGroupModel(0, "tqnb4ukce", "tqnb4ukce", true, true, true, true));
            groups.Add("tcbxjir8u", new FormGroupModel(1, "tcbxjir8u", Fennorix.SAM.Mvc.Site.Properties.Resources.ExchangeUser, true, true, true, true));
            groups.Add("txpj0hq8c", new FormGroupModel(2, "txpj0hq8c", Fennorix.SAM.Mvc.Site.Properties.Resources.SystemUser, true, true, true, true));
            return groups;
        }
        /// <summary>
        /// Value is the enum member name and Text is its friendly name from the Qframework
        /// resources. Entries keep the order Enum.GetNames returns, which is by member value, so
        /// renaming or reordering members changes both the list and the submitted value.
        /// </summary>
        private List<SelectListItem> LoadTipoConfiguracionComboData() {
            var values = Enum.GetNames(typeof(Qframework.Common.ExchangeVersion));
            return values.Select(data => new SelectListItem {
                Text = GlobalizationHelper.GetFriendlyName(data, Qframework.Common.Properties.Resources.ResourceManager),
                Value = data,
            }).ToList();
        }
    }
}
