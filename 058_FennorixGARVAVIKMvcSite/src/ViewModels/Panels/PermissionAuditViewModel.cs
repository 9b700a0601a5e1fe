using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// The permission audit panel: its lists are loaded afterwards by the Get...Permissions actions.
    /// </summary>
    public class PermissionAuditViewModel : SimpleFormModel
    {
        public PermissionAuditViewModel()
        {
            ModuleName = "PermissionAuditModule";
        }
    }
}
