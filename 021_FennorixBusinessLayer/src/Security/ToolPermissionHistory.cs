namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A change of a role's operations in a tool.
    /// </summary>
    public class ToolPermissionHistory : PermissionHistory
    {
    }
}
