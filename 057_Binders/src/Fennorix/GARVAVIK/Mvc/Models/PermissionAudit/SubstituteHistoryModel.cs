namespace Fennorix.GARVAVIK.Mvc.Models.PermissionAudit
{
    /// <summary>
    /// A permission change on the users' substitutes.
    /// </summary>
    public class SubstituteHistoryModel : PermissionHistoryModel
    {
    }
}
