namespace Fennorix.GARVAVIK.Mvc.Models.PermissionAudit
{
    /// <summary>
    /// A permission change on the groups' memberships.
    /// </summary>
    public class GroupPermissionHistoryModel : PermissionHistoryModel
    {
    }
}
