/*
 * Builds the connection panel for a SharePoint list, adding a site URL field and a list combo to
 * the credential fields from ConnectionPropertiesWithCredentialsPanel. The combo is seeded with at
 * most one option, the currently chosen list.
 */
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class SharePointListConnectionPropertiesPanel : ConnectionPropertiesWithCredentialsPanel
    {
        public SharePointListConnectionPropertiesPanel(bool isReadOnly, PanelType panelType, string sharePointListName, SharePointListConnectionPropertiesModel connectionProperties) : base(Resources.SharePointListConnectionConfiguration, connectionProperties, "sharePointListConnection_tab", isReadOnly, panelType)
        {
            // A list id with no known display name is cleared on the passed-in model itself, so
            // the caller's object changes too, and the combo below gets no nameless option.
            if (connectionProperties.ListId != Guid.Empty && string.IsNullOrEmpty(sharePointListName))
            {
                connectionProperties.ListId = Guid.Empty;
            }
     
            ModuleName = "sharePointConnectionProperties";
            HeaderIconClass = "fab fa-microsoft";
            int tabOrder = 0;

            Properties.Add(PropertiesHelper.CreateProperty("siteUrl", Resources.SiteUrl + ":", "siteUrl", tabOrder++, ItemScope.TemplateShape, connectionProperties.SiteUrl));
            var items = new List<SelectListItem>();
            // Adds the chosen list as the only option, its id as the value and the given name as
            // the text.
            if (connectionProperties.ListId != Guid.Empty)
            {
                items.Add(new SelectListItem() { Value = connectionProperties.ListId.ToString(), Text = sharePointListName });
            }
            // Uses a fixed tab order of 20 instead of the counter, so it sorts after the site URL
            // field.
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("listId", Resources.List + ":", "sharePointListsNames", items, 20, ItemScope.TemplateShape, false, connectionProperties.ListId.ToString()));


        }

        public override DataSourceType DataSourceType
        {
            get { return DataSourceType.SharePointListDataSource; }
        }

        protected override TemplateParameterType ParameterType
        {
            get
            {
                return TemplateParameterType.SharePoint;
            }
        }
    }
}
