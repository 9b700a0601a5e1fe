using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Represents SharePoint Online list connection properties panel.
    /// </summary>
    public class SharePointOnlineListConnectionPropertiesPanel : ConnectionPropertiesWithCredentialsPanel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SharePointOnlineListConnectionPropertiesPanel"/> class.
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c> property is read only.</param>
        /// <param name="panelType">Type of the panel.</param>
        /// <param name="sharePointListName">Name of the share point list.</param>
        /// <param name="connectionProperties">The connection properties.</param>
        public SharePointOnlineListConnectionPropertiesPanel(bool isReadOnly, PanelType panelType, string sharePointListName, SharePointOnlineListConnectionPropertiesModel connectionProperties) : base(Resources.SharePointOnlineListConnectionConfiguration, connectionProperties, "SharePointOnlineListConnectionConfiguration", isReadOnly, panelType)
        {
            // Both conditions must hold, so the list id is reset only when it is already empty and
            // no list name was given; in every other case the id passes through unchanged.
            if (connectionProperties.ListId == Guid.Empty && string.IsNullOrEmpty(sharePointListName))
            {
                connectionProperties.ListId = Guid.Empty;   
            }

            // Module name and icon are assigned in the constructor instead of being overridden, so
            // they are set after the base constructor has run.
            ModuleName = "SharePointOnlineListConnectionPropertiesPanel";
            HeaderIconClass = "fa-window-maximize";
            // Display order for this panel starts at zero; the site URL takes slot 0, and the list
            // combo box uses a fixed order of 20 that the counter does not reach.
            int index = 0;


            base.Properties.Add(PropertiesHelper.CreateProperty("site_url", Resources.SiteUrl + Constants.COLUMN_SEPARATOR, Constants.GENERAL_GROUP_NAMES, index++, ItemScope.Required, connectionProperties.SiteUrl,
                    string.Empty, string.Empty, string.Empty));

            // The list combo box starts with at most one option, the currently saved list, so the
            // saved selection can be shown before any lists are loaded.
            List<SelectListItem> dataValuesSharePointLists = new List<SelectListItem>();
            // An empty list id adds no option, and the combo box then gets the text of an empty
            // Guid as its selected value with no matching item.
            if (connectionProperties.ListId != Guid.Empty)
                dataValuesSharePointLists.Add(new SelectListItem { Value = connectionProperties.ListId.ToString(), Text = sharePointListName });


            base.Properties.Add(PropertiesHelper.CreateComboBoxProperty("ListId", Resources.List + Constants.COLUMN_SEPARATOR, Constants.GENERAL_GROUP_NAMES, dataValuesSharePointLists, 20, ItemScope.Required, false, connectionProperties.ListId.ToString(), string.Empty, string.Empty));

        }
        /// <summary>
        /// Gets the type of the data source.
        /// </summary>
        /// <value>
        /// The type of the data source.
        /// </value>
        public override DataSourceType DataSourceType { get { return DataSourceType.SharePointOnline; } }

        /// <summary>
        /// Gets the type of the template parameter.
        /// </summary>
        /// <value>
        /// The type of the parameter.
        /// </value>
        protected override TemplateParameterType ParameterType { get { return TemplateParameterType.SharePointOnline; } }


        /// <summary>
        ///     Gets a value indicating whether allow use network credentials.
        /// </summary>
        /// <value>
        ///     <c>true</c> if allow use network credentials; otherwise, <c>false</c>.
        /// </value>
        protected override bool AllowUseNetworkCredentials { get { return false; } }
    }
}
