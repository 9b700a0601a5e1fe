namespace Fennorix.GARVAVIK.Mvc.Models.PermissionAudit
{
    /// <summary>
    /// A permission change on the packages.
    /// </summary>
    public class PackagePermissionHistoryModel : PermissionHistoryModel
    {
    }
}
