/*
 * Builds the read-only view of the default SMTP settings. The base panel's groups are copied into
 * Groups without the basic group. The username, server, password, port and timeout properties are
 * marked read-only before every base property is added to Properties. ModuleName returns the SMTP
 * configuration check key.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Helpers;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels.SenderConfigurations.SMTPConfigurations
{
    public class DefaultSMTPConfigurationPanel : SMTPConfigurationPanel
    {
        public DefaultSMTPConfigurationPanel(SMTPConfigurationModel configuration) : base(configuration)
        {
            this.PanelType = PanelType.Default;
            
            Dictionary<string, FormGroupModel> panelGroups = base.GetPanelGroups();

            // Se quitan los grupos que no se necesiten.
            panelGroups.Remove(SAMPropertiesHelper.GroupBasic);

            // GroupBasic was taken out of the returned dictionary before this loop, so only the
            // remaining groups reach Groups.
            KeyValuePair<string, FormGroupModel> removeGroup = default(KeyValuePair<string, FormGroupModel>);
            foreach(var group in panelGroups)
            {
                removeGroup = group;
                this.Groups.Add(removeGroup.Key, removeGroup.Value);
            }

            tabOrder = 0;

            Dictionary<string, Qframework.Web.Mvc.Models.CustomProperties.PropertyModel> properties = base.GetPanelProperties();

            // Se marcan los controles como de solo lectura.
            // Todos los controles son de solo lectura, incluido Enabled.

            properties[SAMPropertiesHelper.TextUsername].Scope = Qframework.Common.ItemScope.ReadOnly;
            // Each indexer lookup throws KeyNotFoundException if the base panel did not register
            // that key, so the base must define all five text properties.
            properties[SAMPropertiesHelper.TextServer].Scope = Qframework.Common.ItemScope.ReadOnly;
            properties[SAMPropertiesHelper.TextPassword].Scope = Qframework.Common.ItemScope.ReadOnly;
            properties[SAMPropertiesHelper.TextPort].Scope = Qframework.Common.ItemScope.ReadOnly;
            properties[SAMPropertiesHelper.TextTimeOut].Scope = Qframework.Common.ItemScope.ReadOnly;

            // Only the five text properties above have their scope changed here; any other base
            // property is added with whatever scope the base gave it.
            foreach (KeyValuePair<string, PropertyModel> property in properties)
            {
                this.Properties.Add(property.Value);
            }
        }

        public override string ModuleName
        {
            get { return SAMPropertiesHelper.CheckSMTPConfiguration; }
        }
    }
}
