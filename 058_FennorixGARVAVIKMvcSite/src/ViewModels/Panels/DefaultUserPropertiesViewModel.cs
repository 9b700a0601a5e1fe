using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.GARVAVIK.Mvc.Models.Other;
using Fennorix.GARVAVIK.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// A new user's default properties: his security roles, chosen among the tenant's, and the notification services he can
    /// be reached through.
    /// </summary>
    public class DefaultUserPropertiesViewModel : SimpleFormModel
    {
        /// <summary>
        /// Both lists must be non-null; the two properties share the General group, ordered 0 then
        /// 1.
        /// </summary>
        public DefaultUserPropertiesViewModel(DefaultUserPropertiesModel model, List<NotificationSenderModel> notificationSenders, bool allowSave)
        {
            AllowSave = allowSave;
            Groups.Add("General", new FormGroupModel(0, "General", Resources.General));
            // Roles are checked by comparing Guid strings, so a default id with no matching role
            // checks nothing.
            Properties.Add(PropertiesHelper.CreateCheckBoxListProperty("SecurityRoles", string.Empty, "General",
                model.Roles.Select(role => new System.Web.Mvc.SelectListItem { Value = role.Id.ToString(), Text = role.Name }).ToList(), 0, ItemScope.Default, model.SecurityRoles.Select(role => role.ToString()).ToList()));
            // Senders are keyed and shown by ServiceName; two senders with one name give two
            // identical entries.
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("NotificationSenders", string.Empty, "General",
                notificationSenders.Select(sender => new System.Web.Mvc.SelectListItem { Value = sender.ServiceName, Text = sender.ServiceName }).ToList(), 1));
            ModuleName = "DefaultUserPropertiesModule";
        }
    }
}
