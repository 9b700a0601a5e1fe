namespace Fennorix.GARVAVIK.Mvc.Models.PermissionAudit
{
    /// <summary>
    /// A permission change on the security roles.
    /// </summary>
    public class RolePermissionHistoryModel : PermissionHistoryModel
    {
    }
}
