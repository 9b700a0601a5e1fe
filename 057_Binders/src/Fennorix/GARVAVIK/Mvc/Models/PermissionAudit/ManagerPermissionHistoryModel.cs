namespace Fennorix.GARVAVIK.Mvc.Models.PermissionAudit
{
    /// <summary>
    /// A permission change on the nodes' managers.
    /// </summary>
    public class ManagerPermissionHistoryModel : PermissionHistoryModel
    {
    }
}
