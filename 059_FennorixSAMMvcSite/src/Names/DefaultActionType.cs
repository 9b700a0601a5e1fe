using Qframework.Web.Mvc.Models;

namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// A table's default row action, as the other tables name it.
    /// </summary>
    public static class DefaultActionType
    {
        public const string View = UIConstants.ListItemActions.View;
        public const string Edit = UIConstants.ListItemActions.Edit;
    }
}
