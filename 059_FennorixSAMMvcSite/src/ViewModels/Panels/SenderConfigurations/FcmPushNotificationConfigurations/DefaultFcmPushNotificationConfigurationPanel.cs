using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Helpers;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.FcmPushNotificationConfigurations
{
    /// <summary>
    /// Read-only panel for the mobile push sender's default settings.
    /// </summary>
    public class DefaultFcmPushNotificationConfigurationPanel : FcmPushNotificationConfigurationPanel
    {
        public DefaultFcmPushNotificationConfigurationPanel(FcmPushNotificationConfigurationModel configuration) : base(configuration)
        {
            this.PanelType = PanelType.Default;
            
            Dictionary<string, FormGroupModel> panelGroups = base.GetPanelGroups();
            // Se quitan los grupos que no se necesiten.
            this.Groups.Remove(SAMPropertiesHelper.GroupBasic);
            // La configuración de Fcm Push Notification siempre es solo lectura.
            KeyValuePair<string, FormGroupModel> removeGroup = default(KeyValuePair<string, FormGroupModel>);
            // Each base group is added back to this panel's group set; a key already present there
            // would make Add throw.
            foreach (var group in panelGroups)
            {
                removeGroup = group;
                this.Groups.Add(removeGroup.Key, removeGroup.Value);
            }
            
            Dictionary<string, Qframework.Web.Mvc.Models.CustomProperties.PropertyModel> properties = base.GetPanelProperties();
            
            // Se marcan los controles como de solo lectura.
            // Todos los controles son de solo lectura, incluido Enabled.
            foreach (PropertyModel property in properties.Values)
            {
                // Every property is forced read-only, so the default settings can be viewed but
                // not edited here.
                property.Scope = Qframework.Common.ItemScope.ReadOnly; 
                this.Properties.Add(property);
            }
        }

        public override string ModuleName
        {
            get { return SAMPropertiesHelper.CheckFcmPushNotificationConfiguration; }
        }
    }
}
