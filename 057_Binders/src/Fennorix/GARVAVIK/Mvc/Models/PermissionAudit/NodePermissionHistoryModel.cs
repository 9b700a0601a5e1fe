namespace Fennorix.GARVAVIK.Mvc.Models.PermissionAudit
{
    /// <summary>
    /// A permission change on the organization's nodes.
    /// </summary>
    public class NodePermissionHistoryModel : PermissionHistoryModel
    {
    }
}
