namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A change of the manager of a node or group.
    /// </summary>
    public class ManagerHistory : PermissionHistory
    {
    }
}
