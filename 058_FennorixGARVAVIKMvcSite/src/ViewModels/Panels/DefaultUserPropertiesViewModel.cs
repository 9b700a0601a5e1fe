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
    /// A new user's default properties: his security roles, and the notification services he can
    /// be reached through.
    /// </summary>
    public class DefaultUserPropertiesViewModel : SimpleFormModel
    {
        public DefaultUserPropertiesViewModel(DefaultUserPropertiesModel model, List<NotificationSenderModel> notificationSenders, bool allowSave)
        {
            AllowSave = allowSave;
            Groups.Add("General", new FormGroupModel(0, "General", Resources.General));
            Properties.Add(PropertiesHelper.CreateProperty("SecurityRoles", string.Empty, "General", 0, ItemScope.Default, string.Join(",", model.SecurityRoles)));
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("NotificationSenders", string.Empty, "General",
                notificationSenders.Select(sender => new System.Web.Mvc.SelectListItem { Value = sender.ServiceName, Text = sender.ServiceName }).ToList(), 1));
            ModuleName = "DefaultUserPropertiesModule";
        }
    }
}
