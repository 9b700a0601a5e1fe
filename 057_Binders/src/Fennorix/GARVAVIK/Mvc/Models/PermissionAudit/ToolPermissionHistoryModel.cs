namespace Fennorix.GARVAVIK.Mvc.Models.PermissionAudit
{
    /// <summary>
    /// A permission change on the tool's operations.
    /// </summary>
    public class ToolPermissionHistoryModel : PermissionHistoryModel
    {
    }
}
